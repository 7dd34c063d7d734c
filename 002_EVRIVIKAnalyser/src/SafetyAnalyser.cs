/*
 * Routes calculation requests from a project and its child objects to a calculation standard
 * chosen from the project's standard: ISO 13849-1 gets ISOCalculation, and any other standard gets
 * IECCalculation. The constructor subscribes to the project's calculate and
 * addChildElementEventHandlers events. HookEvents gives each object that raises
 * addChildElementEventHandlers the same two subscriptions. SafetyCalculation reads the sender's
 * Type and calls the matching Calculate overload, picking the standard first if none has been
 * chosen yet.
 */
using System;
using EVRIVIK.Model;
using EVRIVIK.Utilities;
namespace EVRIVIK.Analyser
{
    public class SafetyAnalyser : IDisposable
    {
        /// <summary>
        /// SeticalculationStandard() reads ProjectStandard from this field, so it must be set
        /// before that method runs.
        /// </summary>
        EVRIVIK.Model.Project project = null;
        /// <summary>
        /// Stays null when the constructor sees Standard.None; SafetyCalculation fills it the first
        /// time it is needed.
        /// </summary>
        ICalculationStandard icalculationStandard;

        #region Constructors
        public SafetyAnalyser(EVRIVIK.Model.Project value)
        {
            this.project = value;
            this.project.calculate += new EventHandler(this.SafetyCalculation);
            this.project.addChildElementEventHandlers += new EventHandler(this.HookEvents);
            // With Standard.None the choice is left for later, and the first calculation then gets
            // IECCalculation through SeticalculationStandard().
            if (project.ProjectStandard != Standard.None)
            {
                if (project.ProjectStandard == Standard.ISO13849_1)
                {
                    icalculationStandard = new ISOCalculation();
                }
                else
                {
                    icalculationStandard = new IECCalculation();
                }
            }
        }
        public SafetyAnalyser()
        { }

        #endregion

        #region Functions
        /// <summary>
        /// Any standard other than ISO13849_1, None included, selects the IEC calculation.
        /// </summary>
        public void SeticalculationStandard()
        {
            if (project.ProjectStandard == Standard.ISO13849_1)
            {
                icalculationStandard = new ISOCalculation();
            }
            else
            {
                icalculationStandard = new IECCalculation();
            }
        }

        public void SeticalculationStandard(EVRIVIK.Utilities.Standard calcstd)
        {
            if (calcstd == Standard.ISO13849_1)
            {
                icalculationStandard = new ISOCalculation();
            }
            else
            {
                icalculationStandard = new IECCalculation();
            }
        }

        /// <summary>
        /// Runs as a handler for addChildElementEventHandlers, so any object that raises the event
        /// is subscribed in the same way as the project. Its children are then hooked when they
        /// raise the event in turn. The sender must implement INotify.
        /// </summary>
        public void HookEvents(object sender, EventArgs e)
        {
            (sender as INotify).calculate += new EventHandler(this.SafetyCalculation);
            (sender as INotify).addChildElementEventHandlers += new EventHandler(this.HookEvents);
        }

        public void SafetyCalculation(object sender, EventArgs e)
        {
            EVRIVIKEventArgs evrivikEventArgs = null;
            // The sender must implement IType, because its Type picks the Calculate overload
            // below.
            Utilities.Type type = ((IType)sender).Type;
            // A null argument counts as a non-self calculation; a non-null argument that is not
            // EVRIVIKEventArgs leaves evrivikEventArgs null.
            if (e == null)
            { evrivikEventArgs = new EVRIVIKEventArgs(false); }
            else
            { evrivikEventArgs = e as EVRIVIKEventArgs; }

            if (icalculationStandard == null) { SeticalculationStandard(); }

            // Example: a Channel sender with a null e leads to Calculate(channel, false).
            switch (type)
            {
                case Utilities.Type.Element:
                    icalculationStandard.Calculate(sender as EVRIVIK.Model.Element, evrivikEventArgs.IsSeftCalculation);
                    break;
                case Utilities.Type.Channel:
                    icalculationStandard.Calculate(sender as EVRIVIK.Model.Channel, evrivikEventArgs.IsSeftCalculation);
                    break;
                case Utilities.Type.Subsystem:
                    icalculationStandard.Calculate(sender as EVRIVIK.Model.Subsystem, evrivikEventArgs.IsSeftCalculation);
                    break;
                // Safety functions are passed on as SafetyFunction.
                case Utilities.Type.SafetyFunction:
                    icalculationStandard.Calculate(sender as EVRIVIK.Model.SafetyFunction, evrivikEventArgs.IsSeftCalculation);
                    break;
                // Any Type other than these four throws.
                default:
                    throw new NotSupportedException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} type is not supported", type));
            }
        }

        #endregion

        #region IDisposable members
        public void Dispose()
        {
            // Standard dispose pattern: subclasses override the virtual Dispose(bool), and
            // finalization is suppressed once it has run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        { }
        #endregion
    }
}
