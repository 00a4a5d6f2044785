using System.Windows;
using System.Windows.Controls;

namespace Mitero
{
    /// <summary>
    /// Interaction logic for popuplierpot.xaml
    /// </summary>
    public partial class PopupLierPot : Window
    {
        public PopupLierPot()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            if (ListPots.SelectedValue != null && ListPots.SelectedValue.ToString() != "")
            {
                // sélection de (Aucun) pour ne plus lier un pot a son pot père
                if (ListPots.SelectedValue.ToString() == "( Aucun )")
                {
                    // A pair's two entries are removed at the same index, since the second one
                    // shifts into i. The i -= 2 offsets the loop step so the entry now at i is
                    // tested too.
                    for (int i = 0; i < Global.PotLies.Count; i += 2)
                    {
                        // Si l'on trouve le pots dans la liste on le supprime ainsi que son pot père
                        if (Global.PotLies[i] == PotFils.Content.ToString())
                        {
                            Global.PotLies.RemoveAt(i);
                            Global.PotLies.RemoveAt(i);
                            Global.NetworkPotLies = Global.GetNetworkFromPotLies();
                            i -= 2;
                        }
                    }
                }
                else
                {
                    // The label goes first and the selection second, matching the order in which
                    // GetNetworkFromPotLies reads each pair.
                    Global.PotLies.Add(PotFils.Content.ToString());
                    Global.PotLies.Add(ListPots.SelectedValue.ToString());
                    Global.NetworkPotLies = Global.GetNetworkFromPotLies();
                }
            }
            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
