/*
 * Builds the next generation by having each living cell add one to the counts of its eight
 * neighbours, then applying the rules only to cells that received a count.
 */
using System;
using System.Collections.Generic;

namespace GameOfLife_Remaster
{
    public static class ConwayEngine
    {
        public static HashSet<(int, int)> NextGeneration(HashSet<(int, int)> current)
        {
            var neighborCounts = new Dictionary<(int, int), int>();

            // Count living neighbors for all cells
            foreach (var cell in current)
            {
                foreach (var neighbor in GetNeighbors(cell.Item1, cell.Item2))
                {
                    if (!neighborCounts.ContainsKey(neighbor)) neighborCounts[neighbor] = 0;
                    neighborCounts[neighbor]++;
                }
            }

            var next = new HashSet<(int, int)>();

            // A living cell with no living neighbours never becomes a key, so it is dropped; in
            // the row (0,0),(1,0),(2,0), cell (1,1) counts 3 and is born while (0,0) counts 1 and
            // dies.
            foreach (var kvp in neighborCounts)
            {
                var cell = kvp.Key;
                var count = kvp.Value;
                bool isAlive = current.Contains(cell);

                // Standard Conway Rules
                if (isAlive)
                {
                    if (count == 2 || count == 3) next.Add(cell);
                }
                else
                {
                    if (count == 3) next.Add(cell);
                }
            }

            // Empty input gives no counts and so an empty set.
            return next;
        }

        /// <summary>
        /// Omits (x, y) itself, so no cell counts toward its own total.
        /// </summary>
        private static IEnumerable<(int, int)> GetNeighbors(int x, int y)
        {
            yield return (x - 1, y - 1);
            yield return (x, y - 1);
            yield return (x + 1, y - 1);
            yield return (x - 1, y);
            yield return (x + 1, y);
            yield return (x - 1, y + 1);
            yield return (x, y + 1);
            yield return (x + 1, y + 1);
        }
    }
}
