/*
 * Classifies a channel by category, performance level (PL) and PFHd, using its MTTFd, DC and CCF
 * score. GetPLPFHd checks the requested category against MTTFd, DC and CCF thresholds and falls
 * back to lower categories when a check fails. It then passes the resulting category to
 * GetSubsystemPL, which looks values up in a PLTable and derives the PL string. The table is
 * created on first use, kept in a field for later calls, and released by Dispose.
 */
namespace EVRIVIK.CoreCalculation
{
    using EVRIVIK.Utilities;
    using System;

    public class CalcChannelMTTFD : IDisposable
    {
        /// <summary>
        /// Null until the first GetSubsystemPL call creates it, then reused by later calls on the
        /// same instance; Dispose checks it for null for this reason.
        /// </summary>
        private PLTable pltable;

        /// <summary>
        /// Only effcat and pl are always written. For B and 1, pfhd is computed here; for 2 to 4,
        /// its incoming value is passed to the table lookup and may be replaced there. For a cat
        /// outside B and 1 to 4, effcat keeps the caller's value and is used as is.
        /// </summary>
        public void GetPLPFHd(string cat, float mttfd, float dc, float ccf, ref float pfhd, ref string pl, ref string effcat)
        {
          
            switch (cat)
            {
                case "B":
                case "1":
                    pfhd = CalculatePFHd.GetPFHd(mttfd);
                    // B stays B whatever the MTTFd, while 1 is checked again and drops when MTTFd
                    // is below 30, e.g. 20 gives B and 2 gives an empty string.
                    effcat = cat.Equals("B") ? "B" : category1Check(mttfd);
                    break;
                case "2":
                    effcat = category2Check(mttfd, dc, ccf);
                    break;
                case "3":
                    effcat = category3Check(mttfd, dc, ccf);
                    break;
                case "4":
                    effcat = category4Check(mttfd, dc, ccf);
                    break;
                default:
                    break;
            }
            GetSubsystemPL(effcat, mttfd, dc, ref pfhd, ref pl);
            // Runs after the table step, so for B and 1 the PFHd from MTTFd alone replaces
            // anything the lookup wrote. This also covers 2 to 4 when they fell back to these
            // categories.
            if (effcat.Equals("B") || effcat.Equals("1"))
            {
                pfhd = CalculatePFHd.GetPFHd(mttfd);
            }
        }
        /// <summary>
        /// Category 4 needs MTTFd of at least 30, DC of at least 99 and CCF of at least 65;
        /// otherwise the category 3 rules decide, so MTTFd 20 with DC 99 and CCF 65 still gives 3.
        /// </summary>
        private static string category4Check(double mttfd, double dc, double ccf)
        {
            string cat;
            if (mttfd >= 30 && dc >= 99 && ccf >= 65)
                cat = "4";
            else
                cat = category3Check(mttfd, dc, ccf);
            return cat;
        }

        private static string category3Check(double mttfd, double dc, double ccf)
        {
            string cat;
            // A failed check falls to category 1, not 2, so e.g. MTTFd 10 with DC 50 ends at B.
            if (mttfd >= 3 && dc >= 59.99 && ccf >= 65)
                cat = "3";
            else
                cat = category1Check(mttfd);
            return cat;
        }

        private static string category2Check(double mttfd, double dc, double ccf)
        {
            string cat;
            // Uses the same thresholds as category 3, so a channel passes 2 exactly when it would
            // pass 3.
            if (mttfd >= 3 && dc >= 59.99 && ccf >= 65)
                cat = "2";
            else
                cat = category1Check(mttfd);
            return cat;
        }

        private static string category1Check(double mttfd)
        {
            string cat;
            if (mttfd >= 30)
                cat = "1";
            else
                cat = categoryBCheck(mttfd);
            return cat;
        }

        /// <summary>
        /// Below an MTTFd of 3 no category is met and an empty string is returned, which maps to
        /// Category._.
        /// </summary>
        private static string categoryBCheck(double mttfd)
        {
            string cat;
            if (mttfd >= 3)
                cat = "B";
            else
                cat = string.Empty;
            return cat;
        }

        private void GetSubsystemPL(string cat, float mttfd, float dc, ref float pfhd, ref string pl)
        {
            float? pfhdQ;
            float? pfhdNonSym, pfhdSym;
            int? pfhdMin, pfhdMax;
            float? dcmin, dcmax;
            bool? isEqual;
            Category category = getcat(cat);
            PerformanceLevel performanceLevel = PerformanceLevel._;
            if (pltable == null)
            {
                pltable = new PLTable();
            }
            // MTTFd above 100 is capped before the lookup, so 150 is looked up as 100.
            float mttfdnew = mttfd > 100 ? 100 : mttfd;
            pltable.GetPFHdAndPLValues(category, mttfdnew, pfhd, dc, out pfhdNonSym, out pfhdSym, out pfhdMin, out pfhdMax, out dcmin, out dcmax, out isEqual);
           
            // When the lookup gives no PL bounds, only category B gets a PL (b); any other
            // category stays at the placeholder _.
            if ((pfhdMin.HasValue || pfhdMax.HasValue))
            {
                if (category == Category.Category2 || category == Category.Category3 || category == Category.Category4)
                {
                    if (isEqual.HasValue)
                    {
                        if (isEqual.Value == false)
                        {
                            pfhdQ = (pfhdNonSym + (((mttfdnew - dcmin) * (pfhdSym - pfhdNonSym)) / (dcmax - dcmin)));
                            pfhd = (float)pfhdQ.Value;
                        }
                        else
                            pfhd = (float)pfhdNonSym.Value;
                    }
                }

                // Equal bounds fix the PL. Otherwise pfhd is compared with the midpoint of the two
                // table PFHd values, e.g. 2e-6 and 1e-6 give 1.5e-6, and a value below it takes
                // the pfhdMax level.
                if (pfhdMin == pfhdMax)
                    performanceLevel = (PerformanceLevel)pfhdMax.Value;
                else
                {
                    if (pfhd < (pfhdNonSym + ((pfhdSym - pfhdNonSym) / 2)))
                        performanceLevel = (PerformanceLevel)pfhdMax.Value;
                    else
                        performanceLevel = (PerformanceLevel)pfhdMin.Value;
                }
            }
            else if (category == Category.CategoryB)
                performanceLevel = PerformanceLevel.b;
            // The enum name becomes the result string, so an unset level yields "_".
            pl = performanceLevel.ToString();
        }

        /// <summary>
        /// "B" maps to CategoryB and "1" to "4" to Category1 to Category4.
        /// </summary>
        private static Category getcat(string cat)
        {
            switch (cat)
            {
                case "B":
                    return Category.CategoryB;
                case "1":
                    return Category.Category1;
                case "2":
                    return Category.Category2;
                case "3":
                    return Category.Category3;
                case "4":
                    return Category.Category4;
                default:
                    return Category._;
            }
        }

        /// <summary>
        /// Releases the table, if one was created, through the virtual overload, which derived
        /// classes can override to extend the cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && pltable != null)
            {
                pltable.Dispose();
            }
        }
    }
}
