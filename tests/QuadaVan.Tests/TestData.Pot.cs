/*
 * Runs the pot fiche's workflow through the services without its form. A PotFiche holds the state
 * the form would hold: the pot, the chosen tableaux, the rows, the deleted rows, the matches and
 * the ids kept for regeneration. Each helper changes that state as one user action does. The usual
 * order is NewPot, SelectTableaux, Generate, then Place, Mount or Unplace, then Save, while Open
 * rebuilds a fiche from a saved pot. Matches is called again whenever the selection or the rows
 * change, so that Parties follows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaVan.Commons;
using QuadaVan.Models;
using QuadaVan.Models.Bean;
using QuadaVan.Services;
using Xunit;

namespace QuadaVan.Tests
{
    /// <summary>
    /// Pots as FichepotForm and PopupSelectpottableau make them.
    /// <para><c>NewPot</c>: the fiche's fields (not saved). <c>SelectTableaux</c>: the popup's choice of
    /// tableaux and colour. <c>Generate</c>: Generatepot's rows (CreateLigne per slot, times one interval
    /// apart). <c>Matches</c>: FillDataGridtableaupartie's call. <c>Place</c>: a match dropped on a table of
    /// a row (DropDataGridtableaupartieTopot). <c>Save</c>: Save's call of Savepot. <c>Open</c>: the
    /// fiche opened on a saved pot (GetpotById, its tableaux, matches and grid). <c>Unplace</c>: a placed
    /// match dragged back to the list. <c>Mount</c>: a row's Mont typed. <c>NewSavedPot</c>: a saved pot of 3 slots × 3 tables (4 at most)
    /// on one tableau with its first matches placed.</para>
    /// </summary>
    public static partial class TestData
    {
        public class PotFiche
        {
            public pot Pot;
            public List<pottableauBean> Selected = new List<pottableauBean>();
            public List<potLigneBean> Lignes = new List<potLigneBean>();
            public List<potLigneBean> Deleted = new List<potLigneBean>();
            public List<pottableaupartieBean> Parties = new List<pottableaupartieBean>();
            /// <summary>
            /// IdLigne and IdCell stay null until Generate records the row and cell ids the pot had
            /// before its rows were rebuilt; Save passes them to Savepot as they are.
            /// </summary>
            public List<long> IdLigne;
            public List<long> IdCell;
            /// <summary>
            /// Set by Generate and cleared by every Save, whether or not the save succeeded.
            /// </summary>
            public bool IsNewpot;
        }

        public static PotFiche NewPot(string label, DateTime date, int tables, int tranches, int tablesMax)
        {
            // Slots start at 9:30 and are 20 minutes apart; the pot is only built here, not added
            // to the context.
            return new PotFiche
            {
                Pot = new pot { POT_LB = label, POT_DT = date, POT_NB_TABLE = tables, POT_NB_TABLE_MAX = tablesMax, POT_NB_TRANCHE = tranches,
                    POT_HEURE = 9, POT_MINUTE = 30, POT_NB_INTERVALLE = 20, POT_EPRV_FG = Constant.FG_epreuve_NON_CRITERIUM }
            };
        }

        /// <summary>
        /// PopupSelectpottableau from ShowPopuppottableau: the rows (saved choices checked with their
        /// colour, others #FF6600), the given tableaux left checked (a colour given replaces theirs),
        /// the save button, then the fiche's refill and its colour push to the cells of changed tableaux.
        /// </summary>
        public static void SelectTableaux(miteroEntities ctx, PotFiche fiche, string colour, params tableau[] tableaux)
        {
            // A copy of the list made before Selected is cleared, so the previous colours can be
            // compared below.
            var old = fiche.Selected.ToList();
            List<pottableauBean> rows = potService.SearchAllpottableau(ctx, false).Data.ToList();
            foreach (pottableauBean row in rows)
            {
                // Saved choices are found by tableau id, because each selected bean's ID is set to
                // its IdTab (below, and in Open).
                pottableauBean saved = fiche.Selected.FirstOrDefault(s => s.ID == row.IdTab);
                row.CodeCouleurpottableau = saved?.CodeCouleurpottableau ?? "#FF6600";
                row.IsSelected = tableaux.Any(t => t.TAB_ID == row.IdTab);
                // A given colour replaces only the colour of the selected rows; unselected rows
                // keep their saved colour or #FF6600.
                if (row.IsSelected && colour != null)
                    row.CodeCouleurpottableau = colour;
            }
            fiche.Selected.Clear();
            foreach (pottableauBean row in rows.Where(r => r.IsSelected))
            {
                row.ID = row.IdTab;
                fiche.Selected.Add(row);
            }
            // Runs before the colour push, which reads each selected bean's TabpartieList.
            Matches(ctx, fiche);
            // Only tableaux that were chosen before and now have another colour are handled, so a
            // newly chosen tableau changes no cell here. For example, a tableau saved with #FF6600
            // and chosen again with a new colour gets its placed cells recoloured, and each cell
            // and its row are marked Modified so that Save sends them.
            foreach (pottableauBean bean in fiche.Selected.Where(b => old.Any(o => o.ID == b.ID && o.CodeCouleurpottableau != b.CodeCouleurpottableau)))
            {
                List<long> ids = bean.TabpartieList.Select(x => x.ID).ToList();
                foreach (potLigneBean ligne in fiche.Lignes)
                    foreach (potCelluleBean cell in ligne.Cells.Where(c => c.potTabpartieBean != null && ids.Contains(c.potTabpartieBean.ID)))
                    {
                        cell.CodeCellCouleur = bean.CodeCouleurpottableau;
                        cell.BeanState = BeanState.Modified;
                        ligne.BeanState = BeanState.Modified;
                    }
            }
        }

        public static void Generate(miteroEntities ctx, PotFiche fiche)
        {
            fiche.IsNewpot = true;
            // The ids are taken before the rows are replaced; for a pot with no stored rows both
            // lists are empty.
            fiche.IdLigne = fiche.Pot.ligne_pots.Select(l => l.LIGNE_POT_ID).ToList();
            fiche.IdCell = fiche.Pot.ligne_pots.SelectMany(l => l.cellule_pots).Select(c => c.CELLULE_ID).ToList();
            fiche.Lignes.Clear();
            // Worked example: start 9:30, interval 20 and 3 slots give the slot times 09:30, 09:50
            // and 10:10.
            TimeSpan creneau = new TimeSpan(fiche.Pot.POT_HEURE.Value, fiche.Pot.POT_MINUTE.Value, 0);
            for (int i = 1; i <= fiche.Pot.POT_NB_TRANCHE; i++)
            {
                // The .Value reads throw if the hour, table counts or interval are null; NewPot
                // sets all of them.
                WorkDone<potLigneBean> ligne = potService.CreateLigne(ctx, fiche.Pot.POT_ID, i, creneau.ToString("hh\\:mm"), fiche.Pot.POT_NB_TABLE.Value, fiche.Pot.POT_NB_TABLE_MAX.Value);
                Assert.True(ligne.IsOk, ligne.ErrorMessage);
                fiche.Lignes.Add(ligne.Data);
                creneau = creneau.Add(TimeSpan.FromMinutes(fiche.Pot.POT_NB_INTERVALLE.Value));
            }
            // Every match loses its slot, table and cell, because the cells it pointed to belong
            // to the discarded rows.
            foreach (pottableaupartieBean partie in fiche.Parties)
            {
                partie.Creneau = 0;
                partie.Table = 0;
                partie.potCelluleBean = null;
            }
            Matches(ctx, fiche);
        }

        public static List<pottableaupartieBean> Matches(miteroEntities ctx, PotFiche fiche)
        {
            WorkDone<IEnumerable<pottableaupartieBean>> found = potService.SearchtableaupartieOfpottableau(ctx, null, fiche.Pot, fiche.Selected, fiche.Lignes);
            Assert.True(found.IsOk, found.ErrorMessage);
            fiche.Parties = found.Data.ToList();
            return fiche.Parties;
        }

        public static void Place(PotFiche fiche, pottableaupartieBean partie, int creneau, int table)
        {
            // Slots are matched on NmOrdre and tables are 1-based, so table 1 is Cells[0]; First
            // throws if no row has that slot number.
            potLigneBean ligne = fiche.Lignes.First(l => l.NmOrdre == creneau);
            potCelluleBean cell = ligne.Cells[table - 1];
            partie.Table = table;
            partie.Creneau = creneau;
            cell.Lbpartie = partie.LbpartieComplet;
            cell.IdLigne = ligne.ID;
            cell.Idtableaupartie = partie.ID;
            cell.CodeCellCouleur = partie.CodeCouleur;
            cell.NmTable = table;
            cell.potTabpartieBean = partie;
            partie.potCelluleBean = cell;
            // Both the row and the cell are marked, since Save sends only the rows marked
            // Modified.
            ligne.BeanState = BeanState.Modified;
            cell.BeanState = BeanState.Modified;
        }

        /// <summary>A row's count of mounted tables typed in its Mont box (TextBox_LostFocus, evictions accepted).</summary>
        public static void Mount(PotFiche fiche, int creneau, int mont)
        {
            potLigneBean ligne = fiche.Lignes.First(l => l.NmOrdre == creneau);
            ligne.Mont = mont;
            // The cells from index mont up to POT_NB_TABLE - 1 are disabled. With 3 tables and
            // mont 1, tables 2 and 3 are cleared and any match on them is set back to slot 0 and
            // table 0.
            for (int i = mont; i < fiche.Pot.POT_NB_TABLE; i++)
            {
                potCelluleBean cell = ligne.Cells[i];
                pottableaupartieBean partie = fiche.Parties.FirstOrDefault(p => p.ID == cell.Idtableaupartie);
                if (partie != null)
                {
                    partie.Creneau = 0;
                    partie.Table = 0;
                    // Marked Modified with table 0, so Save's filter counts this match as taken
                    // off the grid.
                    partie.BeanState = BeanState.Modified;
                }
                // The cell is marked only if it held a match; empty cells are disabled without
                // being marked.
                if (cell.Idtableaupartie != null)
                    cell.BeanState = BeanState.Modified;
                cell.IsEnabled = false;
                cell.CodeCellCouleur = Constant.GRID_DISABLE_COLOR;
                cell.potTabpartieBean = null;
                cell.Lbpartie = null;
                cell.Idtableaupartie = null;
            }
            ligne.BeanState = BeanState.Modified;
        }

        /// <summary>A placed match dragged back to the match list (DropDataGridpotToRemove).</summary>
        public static void Unplace(PotFiche fiche, int creneau, int table)
        {
            potLigneBean ligne = fiche.Lignes.First(l => l.NmOrdre == creneau);
            // The cell is found by its NmTable rather than by its index, as Place does.
            potCelluleBean cell = ligne.Cells.First(c => c.NmTable == table);
            // The match is looked up in the selected tableaux' TabpartieList, not in Parties;
            // First throws if the cell's match is not there.
            pottableaupartieBean partie = fiche.Selected.SelectMany(t => t.TabpartieList).First(p => p.ID == cell.Idtableaupartie);
            partie.Creneau = 0;
            partie.Table = 0;
            partie.BeanState = BeanState.Modified;
            cell.Lbpartie = null;
            cell.Idtableaupartie = null;
            cell.CodeCellCouleur = null;
            cell.potTabpartieBean = null;
            cell.BeanState = BeanState.Modified;
            ligne.BeanState = BeanState.Modified;
        }

        public static WorkDoneNoData Save(miteroEntities ctx, PotFiche fiche)
        {
            // Only matches marked Modified and sitting at table 0, that is unplaced or evicted
            // ones, are sent here; placed matches reach Savepot through the cells of the modified
            // rows.
            var changed = fiche.Selected.SelectMany(t => t.TabpartieList).Where(p => p.BeanState == BeanState.Modified && p.Table == 0).ToList();
            WorkDoneNoData saved = potService.Savepot(ctx, fiche.Pot, fiche.Lignes.Where(l => l.BeanState == BeanState.Modified), fiche.Deleted, changed,
                fiche.IdCell, fiche.IdLigne, fiche.IsNewpot, fiche.Selected);
            // Deleted rows are kept after a failed save, so a later Save sends them again.
            if (saved.IsOk)
                fiche.Deleted.Clear();
            fiche.IsNewpot = false;
            return saved;
        }

        public static PotFiche Open(miteroEntities ctx, long potId)
        {
            // Matches runs twice: first to give SearchAllCellpot the pot's matches, then again
            // once the rows are loaded so that Parties reflects them.
            var fiche = new PotFiche { Pot = potService.GetpotById(ctx, potId).Data };
            foreach (pot_tableau link in fiche.Pot.pot_tableaus)
                fiche.Selected.Add(new pottableauBean { ID = link.TAB_ID, potID = link.POT_ID, CodeCouleurpottableau = link.POTTAB_CODE_COULEUR, divisionLibelle = link.tableau.tour.division.DIV_LB });
            Matches(ctx, fiche);
            WorkDone<IEnumerable<potLigneBean>> lignes = potService.SearchAllCellpot(ctx, fiche.Pot, fiche.Parties);
            Assert.True(lignes.IsOk, lignes.ErrorMessage);
            fiche.Lignes = lignes.Data.ToList();
            Matches(ctx, fiche);
            return fiche;
        }

        /// <summary>A saved pot of the competition's tableau with its first matches placed, one a table from slot 1 on.</summary>
        public static PotFiche NewSavedPot(miteroEntities ctx, string label, DateTime date, tableau tab, int placed, string colour = null)
        {
            // 3 tables and 3 slots, with up to 4 tables allowed per row.
            PotFiche fiche = NewPot(label, date, 3, 3, 4);
            SelectTableaux(ctx, fiche, colour, tab);
            Generate(ctx, fiche);
            for (int i = 0; i < placed; i++)
                Place(fiche, fiche.Parties[i], i / 3 + 1, i % 3 + 1);
            WorkDoneNoData saved = Save(ctx, fiche);
            Assert.True(saved.IsOk, saved.ErrorMessage);
            return fiche;
        }
    }
}
