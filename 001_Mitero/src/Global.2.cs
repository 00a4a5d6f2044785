using System.Collections.Generic;
using System.Linq;

using QuadaVan.Models;

namespace Mitero
{
    public static class Global
    {
        public static bool mustRefreshListDivisions = false;
        
        public static string LastNumLicenceSelected = "";
       
        /// <summary>
        /// (ed300 ed309 ed321) 
        /// </summary>
        public const string ed300 = "ed300";
        public const string ed309 = "ed309";
        public const string ed321 = "ed321";
       
        public static long LastPouleSelected = 0;

        /// <summary>
        /// Contains the linked Pouls. These pouls-pairs are linked between them 
        /// </summary>
        public static List<string> PotLies = new List<string>();

        /// <summary>
        /// This is a array with sub list which contains all linked pouls
        /// </summary>
        public static List<List<string>> NetworkPotLies = new List<List<string>>();

        /// <summary>
        /// With the list PotLies, return all poul linked with 2 pouls in entry
        /// </summary>
        public static List<List<string>> GetNetworkFromPotLies()
        {
            List<List<string>> result = new List<List<string>>();


            // PotLies is read as consecutive (source, destination) pairs, so its count must be
            // even; an odd count makes i + 1 go out of range.
            for (int i = 0; i < Global.PotLies.Count; i += 2)
            {
                string potSource = Global.PotLies[i];
                string potDest = Global.PotLies[i +1];


                bool bFoundNetWork = false;
                int target = -1;

                for (int j = 0; j < result.Count; j++)
                {
                    if (!result[j].Contains(potSource) && !result[j].Contains(potDest))
                        continue;
                    // The first group holding either pot gains the other one; any later group
                    // holding one of them is merged into it.
                    if (target == -1)
                    {
                        target = j;
                        if (!result[j].Contains(potDest))
                            result[j].Add(potDest);
                        if (!result[j].Contains(potSource))
                            result[j].Add(potSource);
                        bFoundNetWork = true;
                    }
                    else
                    {
                        foreach (string pot in result[j])
                        {
                            if (!result[target].Contains(pot))
                                result[target].Add(pot);
                        }
                        result.RemoveAt(j);
                        j--;
                    }
                }

                // A pair found in no group starts a new group with both pots. Example: pairs
                // A-B, B-C, D-E give [A, B, C] and [D, E].
                if (!bFoundNetWork)
                {
                    result.Add(new List<string>());
                    result[result.Count -1].Add(potSource);
                    result[result.Count - 1].Add(potDest);
                }
            }
            return result;
                
            
        }

        public static int IndexTargetedPoule = -1;

        public static bool? useDefaultdossard = true;

        public static int? maxNumDossard = 0;
        
        public static string ed308 = "ed308";

        public static bool isSaveNewPoule = false;

        public static List<string> PoulesClassementManuel = new List<string>();

        public static byte UpdateMainWindowClassementManuel = 0;
    }
}
