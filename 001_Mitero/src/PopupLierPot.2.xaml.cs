/*
 * Links the pot shown in PotFils to the pot chosen in ListPots by appending the pair to
 * Global.PotLies and rebuilding Global.NetworkPotLies. Choosing "( Aucun )" removes that pot's
 * links instead, and cancel closes without changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mitero
{
    /// <summary>
    /// Logique d'interaction pour PopupLierPot.xaml
    /// </summary>
    public partial class PopupLierPot : Window
    {
        public PopupLierPot()
        {
            InitializeComponent();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {


            // With no selection, or an empty one, OK just closes the window.
            if (this.ListPots.SelectedValue != null && this.ListPots.SelectedValue.ToString() != "")
            {
                if (this.ListPots.SelectedValue.ToString() == "( Aucun )")
                {
                    for (int i = 0; i < Global.PotLies.Count; i += 2)
                    {
                        // Only pairs whose first element is PotFils are removed; i -= 2 cancels
                        // the loop step so the next pair, now at i, is checked. Example:
                        // [A,B,C,D,A,E] with A gives [C,D].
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
                    Global.PotLies.Add(PotFils.Content.ToString());
                    Global.PotLies.Add(this.ListPots.SelectedValue.ToString());
                    Global.NetworkPotLies = Global.GetNetworkFromPotLies();
                }

            }



            this.Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
