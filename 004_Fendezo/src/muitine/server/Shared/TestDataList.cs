/*
 * Pairs a date with a name.
 */
using System;

namespace muitine.server.Shared
{
    public class TestDataList
    {
        public DateTime Date { get; set; }

        public string Name { get; set; }
    }
}
