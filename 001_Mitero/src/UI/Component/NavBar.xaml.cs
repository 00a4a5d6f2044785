using System;
using System.Windows.Controls;

namespace Mitero.UI.Component
{
    /// <summary>
    /// Interaction logic for NavBar.xaml
    /// </summary>
    public partial class NavBar : UserControl
    {
        /// <summary>
        /// One-based number of the selected pool; 1 until the user changes it.
        /// </summary>
        public int SelectedValue = 1;

        public NavBar()
        {
            InitializeComponent();
        }

        public void SetNameItem(string value)
        {
            TbkNameItem.Text = value;
        }

        /// <summary>
        /// A non-numeric count leaves the combobox empty and the label and buttons unchanged.
        /// </summary>
        public void SetNbItem(string value)
        {
            CbNumCurrent.Items.Clear();
            int value_int = 0;
            if (int.TryParse(value, out value_int))
            {
                TbkNbItem.Text = value_int.ToString();
                // Entries run 1 to the count, so a count of 3 gives items 1, 2, 3.
                for (int i = 1; i <= value_int; i++)
                {
                    CbNumCurrent.Items.Add(i);
                }
                // The combobox selection is not set here, so it stays empty until SetNumCurrent is
                // called.
                SelectedValue = 1;

                //On active le bouton previous, next et la combobox
                if (value_int > 0)
                {
                    BtnPrevious.IsEnabled = true;
                    CbNumCurrent.IsEnabled = true;
                    BtnNext.IsEnabled = true;
                }
                else
                {
                    BtnPrevious.IsEnabled = false;
                    CbNumCurrent.IsEnabled = false;
                    BtnNext.IsEnabled = false;
                }
            }
        }

        private void CbNumCurrent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            if (cb.SelectedItem != null)
            {
                // Routing through SetNumCurrent keeps the field and the global index in step with
                // the combobox.
                SetNumCurrent(cb.SelectedItem.ToString());
            }
        }

        public void SetNumCurrent(string value)
        {
            int value_int = 0;
            if (int.TryParse(value, out value_int))
            {
                SelectedValue = value_int;
                // The global index uses the same one-based number as the combobox.
                Global.IndexTargetedPoule = int.Parse(SelectedValue.ToString());
        
                // Setting the selection re-raises SelectionChanged, which calls back in with the
                // same value; a value not in the list leaves the selection empty.
                CbNumCurrent.SelectedItem = value_int;
            }
        }

        public int GetNumCurrent()
        {
            //On force le numéro d'item à 1 si aucun combobox n'est renseigné
            //ou que l'utilisateur aurait essayé de renseigner quelque chose d'incohérent à la main
            if (CbNumCurrent.Items.Count <= 1 || SelectedValue <= 0)
            {
                return 1;
            }
            else
            {
                // Clamped to the item count, so 7 of 5 pools gives 5.
                if (SelectedValue > CbNumCurrent.Items.Count)
                {
                    return CbNumCurrent.Items.Count;
                }
                else
                {
                    return SelectedValue;
                }
            }
        }

        public ComboBox GetCbNumCurrent()
        {
            return this.CbNumCurrent;
        }

        /// <summary>
        /// Shows "completed/total" beside item number itemNumber in the combobox, marked complete
        /// when completed reaches total; a total of 0 hides it.
        /// </summary>
        public void SetBadge(int itemNumber, int completed, int total)
        {
            (Resources["ItemBadges"] as ProgressBadgeLookupConverter).Get(itemNumber).Set(completed, total);
        }
        private void BtnNavigate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
