/*
 * Tests drive a separately started service over HTTP. Host is shared by all tests in ColorTests as
 * a class fixture, so they see one running service and its accumulated state. Each call posts an
 * empty JSON body through Call, and the schedule is read back by regex.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ConcertLight.Tests
{
    /// <summary>
    /// Starts ./serve in its own process group, waits until it answers, and ends that group afterwards.
    /// </summary>
    public class Host : IDisposable
    {
        /// <summary>
        /// setsid makes the started process a group leader, so its Id doubles as the group id that
        /// Dispose signals.
        /// </summary>
        readonly Process serve = Process.Start(new ProcessStartInfo("setsid", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../serve")) { UseShellExecute = false });

        public Host()
        {
            // Retries connection failures up to 600 times 200 ms apart (about two minutes) while
            // the process lives; any other failure ends the group before rethrowing.
            for (var tries = 0; ; tries++)
            {
                try { Call("Schedule"); return; }
                catch (WebException) when (tries < 600 && !serve.HasExited) { Thread.Sleep(200); }
                catch { Dispose(); throw; }
            }
        }

        public static string Call(string operation)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString("http://127.0.0.1:8080/Color.svc/" + operation, "{}");
            }
        }

        public void Dispose()
        {
            // The leading minus makes kill signal the whole process group.
            Process.Start(new ProcessStartInfo("kill", "-- -" + serve.Id) { UseShellExecute = false }).WaitForExit();
            serve.WaitForExit();
        }
    }

    public class ColorTests : IClassFixture<Host>
    {
        /// <summary>
        /// Turns each Color/Tick pair into "color tick", e.g. "#FF0000 2"; matching needs Color
        /// right before Tick with no spaces.
        /// </summary>
        static string[] Events() =>
            Regex.Matches(Host.Call("Schedule"), "\"Color\":\"(.*?)\",\"Tick\":\"(.*?)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

        [Fact]
        public void ScheduleStartsWithTheSevenColoursInOrder()
        {
            var starting = new[] { "#000000 1", "#FF0000 2", "#FFFF00 3", "#FFFFFF 4", "#00FF00 5", "#0000FF 6", "#00FFFF 7" };
            Assert.Equal(starting, Events().Take(7));
        }

        [Fact]
        public void AddColorAppendsAfterTheSevenStartingOnes()
        {
            Host.Call("AddColor?colorCode=%23FF00FF&tickNumber=8");
            // Only the final entry after the seven starting ones is checked, so the added colour
            // must be appended last.
            Assert.Equal("#FF00FF 8", Events().Skip(7).Last());
        }
    }
}
