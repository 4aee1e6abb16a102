/*
 * Holds the schedule as a list of entries, each pairing a color string with a tick string; only
 * Events is marked for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConcertLight.DataContracts
{
    [DataContract]
    public class Schedule
    {
        [DataMember]
        public List<Sequence> Events = new List<Sequence>();
        
        public Schedule()
        {

        }
    }

    public class Sequence
    {
        public string Color;
        public string Tick;
    }
}
