using System.Collections.Generic;

namespace Mitero
{
    public static class Global
    {
        public const string ed300 = "ed300"; // Confirmation édition imprime C10
        public const string ed309 = "ed309"; // Confirmation restauration poule
        public const string ed321 = "ed321"; // Confirmation suppression poule

        public static bool mustRefreshListDivisions = false;
        public static string LastNumLicenceSelected = "";
        public static long LastPouleSelected = 0;
        /// <summary>
        /// Entries are added and removed two at a time, so the count stays even.
        /// </summary>
        public static List<string> PotLies = new List<string>();
        public static List<List<string>> NetworkPotLies = new List<List<string>>();
        public static int IndexTargetedPoule = -1;
        public static bool? useDefaultdossard = true;
        public static int? maxNumDossard = 0;
        public static string ed308 = "ed308";
        public static bool isSaveNewPoule = false;

        // Chemin des poules ou l'on applique le classement manuel
        public static List<string> PoulesClassementManuel = new List<string>();
        public static byte UpdateMainWindowClassementManuel = 0x00;

        /// <summary>
        /// PotLies holds flat pairs: an even index holds the first member and the next index the
        /// second. An odd count makes the last PotLies[i + 1] throw. Each pair extends the first
        /// network already holding one of its members, and a network holding the other member is
        /// merged into it. For example, (A,B),(B,C),(D,E) gives [A,B,C] and [D,E].
        /// </summary>
        public static List<List<string>> GetNetworkFromPotLies()
        {
            List<List<string>> net = new List<List<string>>();

            for (int i = 0; i < PotLies.Count; i += 2)
            {
                string numLicPere = PotLies[i];
                string numLicFils = PotLies[i + 1];
                bool descArbre = false;
                int cible = -1;
                // On parcours dans liste des parentées existantes
                for (int j = 0; j < net.Count; j++)
                {
                    if (!net[j].Contains(numLicPere) && !net[j].Contains(numLicFils))
                        continue;
                    if (cible == -1)
                    {
                        cible = j;
                        // Si l'ascendant de la ligne courante appartient à cette parentée alors on rajoute le descendant i.e. le lien
                        if (!net[j].Contains(numLicFils))
                            net[j].Add(numLicFils);
                        // Si le descendant de la ligne courante appartient à cette parentée alors on rajoute l'ascendant i.e. le lien
                        if (!net[j].Contains(numLicPere))
                            net[j].Add(numLicPere);
                        descArbre = true;
                    }
                    else
                    {
                        foreach (string num in net[j])
                        {
                            if (!net[cible].Contains(num))
                                net[cible].Add(num);
                        }
                        net.RemoveAt(j);
                        j--;
                    }
                }
                // Aucune parentée contient l'ascendant et le descendant du lien donc on cree une nouvelle parentée
                if (descArbre == false)
                {
                    net.Add(new List<string>());
                    net[(net.Count - 1)].Add(numLicPere);
                    net[(net.Count - 1)].Add(numLicFils);
                }
            }
            return net;
        }
    }
}
