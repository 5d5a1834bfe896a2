// Stands in for the TDTK toolkit's ResourceManager: the player's resources, gold first.
using System.Collections.Generic;

namespace TDTK
{
    public static class ResourceManager
    {
        public static List<int> rscList = new List<int> { 0 };

        /// <summary>-1 when every cost is covered, else the index of the first resource that is short.</summary>
        public static int HasSufficientResource(List<int> cost)
        {
            for (int i = 0; i < cost.Count; i++)
                if (i >= rscList.Count || rscList[i] < cost[i]) return i;
            return -1;
        }

        public static void SetRscGold(int value) { rscList[0] = value; }
    }
}
