/*
 * Keeps one schedule shared by every service instance, seeds it with seven colors on first
 * construction, and locks it on each read and write.
 */
using ConcertLight.ServiceContracts;
using ConcertLight.DataContracts;
using System.Linq;
using System.Web;
using System.ServiceModel.Activation;

namespace ConcertLight.Utilities
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Color : IColor
    {
        /// <summary>
        /// Static, so all instances share one list; it also serves as the lock object.
        /// </summary>
        static Schedule schedule = new Schedule();
        public Color()
        {
            lock (schedule)
            {
                // Seeds only when empty, so later instances keep entries added since.
                if (schedule.Events.Count > 0) return;
                AddColor("#000000", "1");
                AddColor("#FF0000", "2");
                AddColor("#FFFF00", "3");
                AddColor("#FFFFFF", "4");
                AddColor("#00FF00", "5");
                AddColor("#0000FF", "6");
                AddColor("#00FFFF", "7");
            }

        }


        public void AddColor(string colorCode, string tickNumber)
        {
            lock (schedule)
                schedule.Events.Add(new Sequence { Color = colorCode, Tick = tickNumber });
        }


        public Schedule Schedule()
        {
            // Returns a new list, so entries added later do not appear in it.
            lock (schedule)
                return new Schedule { Events = schedule.Events.ToList() };
        }
    }
}
