/*
 * Bindable model grouping a list of tirageBean cells with a qualification flag that is pushed down
 * to every cell, and with a classement number plus a display label built from it. The tirages
 * getter creates the list on first use, so it never returns null, and the Qualified setter relies
 * on this when it loops over the cells.
 */
using QuadaVan.Commons;
using QuadaVan.Properties;
using System.Collections.Generic;

namespace QuadaVan.Models.Bean
{
    public class tiragepouleBean : GenericEntityBean
    {
        private bool _qualified;
        private int _classement;
        private string _lbclassement;
        private List<tirageBean> _tirages;
        public bool Qualified
        {
            get { return _qualified; }
            set
            {
                if (_qualified == value)
                    return;
                _qualified = value;
                // Each cell's Qualified follows the group's value; cells added afterwards keep
                // their own flag until this value changes again.
                foreach (var t in tirages)
                {
                    t.Qualified = _qualified;
                }
                OnPropertyChanged(() => Qualified);
            }
        }

        public int classement
        {
            get => _classement;
            set
            {
                if (_classement != value)
                {
                    _classement = value;
                    OnPropertyChanged(() => classement);
                    // Lbclassement is computed from classement, so its notification is raised at
                    // the same time.
                    OnPropertyChanged(() => Lbclassement);
                }
            }
        }
        public string Lbclassement
        {
            get
            {
                // Rebuilt on every read: classement 1 gives "1" plus tirage_poule_1er, and
                // classement 3 gives "3" plus tirage_poule_Xeme, as does 0.
                _lbclassement = _classement.ToString();
                if (_classement == 1)
                {
                    _lbclassement += Resources.tirage_poule_1er;
                }
                else
                {
                    _lbclassement += Resources.tirage_poule_Xeme;
                }
                return _lbclassement;
            }
        }

        public List<tirageBean> tirages
        {
            get
            {
                if (_tirages == null)
                {
                    _tirages = new List<tirageBean>();
                }
                return _tirages;
            }
            // Assigning null stores null, but the getter then replaces it with a new empty list on
            // the next read.
            set
            {
                if (_tirages != value)
                {
                    if (_tirages == null)
                    {
                        _tirages = new List<tirageBean>();
                    }
                    _tirages = value;
                    OnPropertyChanged(() => tirages);
                }
            }
        }

    }
}
