/*
 * Builds the test projects on the ProjectController instance and numbers each new project from a
 * shared counter. Function sets up a project, a zone and one safety function; Subsystem and
 * Element add children and bind their events; the remaining helpers fill in B10d data, set the ISO
 * requirement flags and run the calculation, subsystems first. Tests that use it sit in the
 * ProjectController collection, which runs them one at a time.
 */
using System;
using System.Threading;
using EVRIVIK.Controller;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
using Xunit;

namespace EVRIVIK.Tests.Core
{
    using Project = EVRIVIK.Model.Project;

    /// <summary>
    /// Builds a project the way the application does: ProjectController.AddProject, the standard
    /// set on the analyser, zones and safety functions added through the model, and subsystems,
    /// channels and elements bound with BindChildEvents before they are filled in.
    /// </summary>
    internal static class CoreBuild
    {
        /// <summary>
        /// Interlocked.Increment hands out the next value on each Function call, so the first
        /// project gets 1001 and no two projects added in one run share an id.
        /// </summary>
        private static int projectId = 1000;

        /// <summary>
        /// Reads ProjectController.GetInstance on every call; each helper here registers and binds
        /// through it.
        /// </summary>
        public static ProjectController Pc
        {
            get { return ProjectController.GetInstance; }
        }

        public static SafetyFunction Function(Standard standard, out Project project)
        {
            project = new Project { ProjectID = Interlocked.Increment(ref projectId), ProjectName = "Test project" };
            Pc.AddProject(project);
            // The standard goes to both the project and the controller's SetCalculationStandard
            // before any zone or function is added.
            project.ProjectStandard = standard;
            Pc.SetCalculationStandard(standard);
            var zone = new Zone();
            project.AddZone(zone);
            // IsoStandard is true only for ISO13849_1, so any other standard gives an IEC
            // function.
            var sf = new SafetyFunction { IsoStandard = standard == Standard.ISO13849_1, ID = new ItemID(1), SafetyFunctionName = "SF" };
            zone.AddSafetyFunction(sf);
            return sf;
        }

        public static Subsystem Subsystem(SafetyFunction sf, int mode, Action<Subsystem> setup)
        {
            // Index is the function's subsystem count before the add, so the first subsystem gets
            // 0 and the second gets 1. setup runs before AddSubsystem, so Category or ChannelCount
            // are already in place when the function takes the subsystem.
            var ss = new Subsystem { ISOStandard = sf.IsoStandard, Index = sf.Subsystems.Count, IsoModeType = mode };
            setup(ss);
            sf.AddSubsystem(ss);
            Pc.BindChildEvents(ss);
            // Channels are bound after the add, however many the subsystem then holds.
            foreach (var ch in ss.Channels)
            {
                Pc.BindChildEvents(ch);
            }
            ss.IsDefined = true;
            return ss;
        }

        public static Element Element(Subsystem ss, int channel, int mode, Action<Element> setup)
        {
            // channel is 1-based: channel 1 is Channels[0]. Index is that channel's element count
            // before the add.
            var e = new Element { IsoStandard = ss.ISOStandard, Index = ss.Channels[channel - 1].Elements.Count };
            e.Mode = mode;
            Pc.BindChildEvents(e);
            ss.AddElement(e, channel);
            setup(e);
            return e;
        }

        /// <summary>An element from B10d: 220 days, 16 hours, one cycle a minute, so 211200 operations a year.</summary>
        public static Element B10dElement(Subsystem ss, int channel, string dc)
        {
            // Mode 2 is the B10d entry: 220 days × 16 hours × 60 cycles gives 211200 operations a
            // year, and 2000000 / 211200 gives a T10d of about 9.47 years.
            return Element(ss, channel, 2, e =>
            {
                e.B10dStr = "2000000";
                e.DaysStr = "220";
                e.HoursStr = "16";
                e.IntervalUnit = 5;
                e.YearsStr = "1";
                e.DCStr = dc;
            });
        }

        public static Subsystem IsoRequirementsMet(Subsystem ss)
        {
            // Returns the same subsystem so it can wrap a Subsystem(...) call.
            ss.Basicsafety = ss.Welltriedcomponents = ss.Welltriedsafety = ss.Singlefaulttolerant = ss.Accumulatefault = true;
            ss.Diagnosticcheck = ss.Faultreaction = ss.Demandrate = ss.MTTFdTE = true;
            ss.CCFstr = "70";
            return ss;
        }

        public static void Calculate(SafetyFunction sf)
        {
            // Subsystems are calculated before the function, because the function's PFHd is the
            // sum of theirs.
            foreach (var ss in sf.Subsystems)
            {
                ss.Calculate();
            }
            sf.Calculate();
        }

        public static string Id(Element e)
        {
            return e.ID.ConvertToString();
        }
    }

    /// <summary>
    /// Disabling parallelization makes the tests in the ProjectController collection run one at a
    /// time against the shared controller.
    /// </summary>
    [CollectionDefinition("ProjectController", DisableParallelization = true)]
    public class ProjectControllerCollection
    {
    }
}
