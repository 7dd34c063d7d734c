/*
 * Builds a fixed lookup of MTTFd values against PFHd values and, for a requested MTTFd, returns
 * the table rows that bracket it. GetExtendedPFHd has the private GetMTTFd collect up to two rows
 * into a list, then reads PFHd and MTTFd from both. An exact match yields the same row twice and
 * sets isDirect to true; otherwise the nearest rows below and above are returned.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Represents ExtendedPLTable.cs
    /// </summary>
   public class ExtendedPLTable : DataTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedPLTable" /> class.
        /// </summary>
        public ExtendedPLTable()
        {
            // The columns must exist before AddExtendedData runs, since Rows.Add fills values by
            // column position.
            AddColumns();
            AddExtendedData();
        }

        /// <summary>
        /// Adds the columns.
        /// </summary>
        private void AddColumns()
        {
           // Column order matters: GetExtendedPFHd reads PFHd by index 1, so MTTFd must stay at
           // index 0.
           this.Columns.Add("MTTFd", typeof(double));
            this.Columns.Add("PFHd", typeof(double));
        }

        /// <summary>
        /// Adds the extended data.
        /// </summary>
        private void AddExtendedData()
        {
            // Rows must stay in ascending MTTFd order, 100 to 2500, because GetMTTFd's second pass
            // takes the first larger value and the row before it as the bracket.
            this.Rows.Add(100, 2.47 * Math.Pow(10, -8));  
            this.Rows.Add(110, 2.23 * Math.Pow(10, -8));  
            this.Rows.Add(120, 2.03 * Math.Pow(10, -8));  
            this.Rows.Add(130, 1.87 * Math.Pow(10, -8));
            this.Rows.Add(150, 1.61 * Math.Pow(10, -8));  
            this.Rows.Add(160, 1.5 * Math.Pow(10, -8)); 
            this.Rows.Add(180, 1.33 * Math.Pow(10, -8)); 
            this.Rows.Add(200, 1.19 * Math.Pow(10, -8)); 
            this.Rows.Add(220, 1.08 * Math.Pow(10, -8)); 
            this.Rows.Add(240, 9.81 * Math.Pow(10, -9)); 
            this.Rows.Add(270, 8.67 * Math.Pow(10, -9)); 
            this.Rows.Add(300, 7.76 * Math.Pow(10, -9)); 
            this.Rows.Add(330, 7.04 * Math.Pow(10, -9)); 
            this.Rows.Add(360, 6.44 * Math.Pow(10, -9)); 
            this.Rows.Add(390, 5.94 * Math.Pow(10, -9)); 
            this.Rows.Add(430, 5.38 * Math.Pow(10, -9)); 
            this.Rows.Add(470, 4.91 * Math.Pow(10, -9)); 
            this.Rows.Add(510, 4.52 * Math.Pow(10, -9)); 
            this.Rows.Add(560, 4.11 * Math.Pow(10, -9)); 
            this.Rows.Add(620, 3.7 * Math.Pow(10, -9)); 
            this.Rows.Add(680, 3.37 * Math.Pow(10, -9)); 
            this.Rows.Add(750, 3.05 * Math.Pow(10, -9)); 
            this.Rows.Add(820, 2.79 * Math.Pow(10, -9)); 
            this.Rows.Add(910, 2.51 * Math.Pow(10, -9)); 
            this.Rows.Add(1000, 2.28 * Math.Pow(10, -9)); 
            this.Rows.Add(1100, 2.07 * Math.Pow(10, -9)); 
            this.Rows.Add(1200, 1.9 * Math.Pow(10, -9)); 
            this.Rows.Add(1300, 1.75 * Math.Pow(10, -9)); 
            this.Rows.Add(1500, 1.51 * Math.Pow(10, -9)); 
            this.Rows.Add(1600, 1.42 * Math.Pow(10, -9)); 
            this.Rows.Add(1800, 1.26 * Math.Pow(10, -9)); 
            this.Rows.Add(2000, 1.13 * Math.Pow(10, -9)); 
            this.Rows.Add(2200, 1.03 * Math.Pow(10, -9)); 
            this.Rows.Add(2300, 9.85 * Math.Pow(10, -10)); 
            this.Rows.Add(2400, 9.44 * Math.Pow(10, -10)); 
            this.Rows.Add(2500, 9.06 * Math.Pow(10, -10)); 
        }

        /// <summary>
        /// Gets the MTT fd.
        /// </summary>
        /// <param name="mttfdValue">The MTTFD value.</param>
        /// <param name="rowCollection">The row collection.</param>
        /// <param name="isDirect">The is direct.</param>
        private void GetMTTFd(double mttfdValue, List<DataRow> rowCollection, out bool? isDirect)
        {
            // isDirect becomes true only on an exact match, and retValue makes the second pass
            // skip once a match is found.
            bool retValue = false;
            isDirect = false;

            try
            {
                if (!retValue)
                {
                    foreach (DataRow item in this.Rows)
                    {
                        if (item["MTTFd"] != null)
                        {
                            // This is exact equality on doubles: 200 matches the 200 row, but
                            // 200.0001 falls through to the bracketing pass.
                            if (item.Field<double>("MTTFd") == mttfdValue)
                            {
                                // The matching row is added twice so the caller always reads two
                                // rows; for 200 both MTTFd outputs are 200 and both PFHd outputs
                                // are 1.19e-8.
                                rowCollection.Add(item);
                                rowCollection.Add(item);
                                isDirect = true;
                                retValue = true;
                                break;
                            }
                        }
                    }
                }
                if (!retValue)
                {
                    foreach (DataRow item in this.Rows)
                    {
                        if (item["MTTFd"] != null)
                        {
                            // The first larger row ends the scan. For 140 this is 150 at index 4,
                            // so row 3 (130) and then row 4 are added.
                            if (item.Field<double?>("MTTFd") > mttfdValue)
                            {
                                if (this.Rows.IndexOf(item) > 0)
                                {
                                    rowCollection.Add(this.Rows[this.Rows.IndexOf(item) - 1]);
                                }
                                else
                                {
                                    // Below the first row, e.g. 50, row 0 (100) is added twice and
                                    // isDirect stays false. Above 2500 no row is larger, so
                                    // nothing is added.
                                    rowCollection.Add(item);
                                }
                                rowCollection.Add(item);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void GetExtendedPFHd(double mttfdValue, out double mttfd1, out double mttfd2, out double pfhd1, out double pfhd2, out bool? isDirect)
        {
            // Every output is preset so the caller gets zeros if the lookup fails; GetMTTFd then
            // sets isDirect to false before searching.
            isDirect = null;
            pfhd1 = 0;
            pfhd2 = 0;
            mttfd1 = 0;
            mttfd2 = 0;
            try
            {
                List<DataRow> rowCollection = new List<DataRow>();
                this.GetMTTFd(mttfdValue, rowCollection, out isDirect);
                // An empty list, as for inputs above 2500, makes this throw
                // ArgumentOutOfRangeException, which is caught below, leaving every value at 0.
                DataRow dr1 = rowCollection[0];
                DataRow dr2 = rowCollection[1];

                // For 140 this gives pfhd1 1.87e-8 and pfhd2 1.61e-8, with mttfd1 130 and mttfd2
                // 150.
                pfhd1 = (double)dr1[1];
                pfhd2 = (double)dr2[1];

                mttfd1 = (double)dr1["MTTFd"];
                mttfd2 = (double)dr2["MTTFd"];               
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (NullReferenceException)
            {
            }
            catch (ArgumentNullException)
            {                
            }
        }
    }
}
