/*
 * Holds a fixed lookup grid of MTTFd values against PFHd and PL values for several categories, and
 * returns the two grid rows that bracket a given input. The constructor builds the columns first
 * and then loads the rows in ascending MTTFd order. GetPFHdAndPLValues is the only public entry
 * point. It picks a PFHd/PL column pair from the category and, for Category2 and Category3, from
 * dcavg, then fills a list through one of two private search helpers. It then reads PFHd, PL and
 * MTTFd from the first two rows of that list into nullable out parameters. Both searches rely on
 * the row order fixed by AddData, because they step back to the previous row to get the lower
 * bracket.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// A DataTable whose 15 columns are one MTTFd column followed by seven PFHd/PL column pairs,
    /// one pair per category and dcavg band.
    /// </summary>
    public class PLTable : DataTable
    {
        /// <summary>
        /// AddColumns must run before AddData, because each row is added as a positional object
        /// array that lines up with the column order.
        /// </summary>
        public PLTable()
        {
            AddColumns();

            AddData();
        }

        /// <summary>
        /// Every out parameter starts as null and is filled only when a bracketing pair of rows is
        /// found and read without error. pfhd is used only by the CategoryB, Category1 and default
        /// branches. isDirect is set only by the Category2–4 branches.
        /// </summary>
        public void GetPFHdAndPLValues(Category category,
                                        float mttfdValue,
                                        float pfhd,
                                        float dcavg,
                                        out float? pfhd1, out float? pfhd2,
                                        out int? pl1, out int? pl2, out float? mttfd1, out float? mttfd2, out bool? isDirect)
        {
            string pfhdColumnName = string.Empty;
            string plColumnName = string.Empty;

            // Setting every output to null first means the caller gets defined values even when
            // the search finds nothing or the read below throws.
            pfhd1 = null;
            pfhd2 = null;
            pl1 = null;
            pl2 = null;
            mttfd1 = null;
            mttfd2 = null;
            isDirect = null;

            // The helpers add rows here in pairs: first the lower-MTTFd row, then the higher one.
            // An exact MTTFd hit adds the same row twice.
            List<DataRow> rowCollection = new List<DataRow>();

            switch (category)
            {
                // CategoryB and Category1 use the helper whose fallback search compares PFHd in
                // the chosen column instead of MTTFd.
                case Category.CategoryB:
                    pfhdColumnName = "CATBPFHd";
                    plColumnName = "CATBPL";

                    GetMTTFdForCatBandCat1(mttfdValue, pfhd, pfhdColumnName, rowCollection);
                    break;

                case Category.Category1:
                    pfhdColumnName = "CAT1PFHd";
                    plColumnName = "CAT1PL";

                    GetMTTFdForCatBandCat1(mttfdValue, pfhd, pfhdColumnName, rowCollection);
                    break;

                case Category.Category2:
                    // dcavg selects the band: for example, 85 picks the _L columns and 90 or more
                    // picks the _M columns. The row search itself does not depend on the band.
                    if (dcavg < 90)
                    {
                        pfhdColumnName = "CAT2PFHd_L";
                        plColumnName = "CAT2PL_L";

                        GetMTTFdForOther(mttfdValue, rowCollection, out isDirect);
                    }
                    else
                    {
                        pfhdColumnName = "CAT2PFHd_M";
                        plColumnName = "CAT2PL_M";

                        GetMTTFdForOther(mttfdValue, rowCollection, out isDirect );
                    }
                    break;

                case Category.Category3:
                    if (dcavg < 90)
                    {
                        pfhdColumnName = "CAT3PFHd_L";
                        plColumnName = "CAT3PL_L";

                        GetMTTFdForOther(mttfdValue, rowCollection, out isDirect);
                    }
                    else
                    {
                        pfhdColumnName = "CAT3PFHd_M";
                        plColumnName = "CAT3PL_M";

                        GetMTTFdForOther(mttfdValue, rowCollection, out isDirect);
                    }
                    break;

                // Category4 has a single column pair, so dcavg is not consulted.
                case Category.Category4:
                     pfhdColumnName = "CAT4PFHd_H";
                    plColumnName = "CAT4PL_H";

                    GetMTTFdForOther(mttfdValue, rowCollection, out isDirect);
                    break;

                // Any other category value is handled exactly like CategoryB.
                default:
                    pfhdColumnName = "CATBPFHd";
                    plColumnName = "CATBPL";

                    GetMTTFdForCatBandCat1(mttfdValue, pfhd, pfhdColumnName, rowCollection);
                    break;
            }

            // If the list holds fewer than two rows, or a chosen cell is empty and cannot be cast
            // to the nullable type, the empty catch ends the block. Outputs not yet assigned stay
            // null.
            try
            {
                // row1 is the lower MTTFd (higher PFHd) bracket and row2 the upper one. For an
                // exact hit both are the same row.
                DataRow row1 = rowCollection[0];
                DataRow row2 = rowCollection[1];

                pfhd1 = (float?)row1[pfhdColumnName];
                pfhd2 = (float?)row2[pfhdColumnName];

                pl1 = (int?)row1[plColumnName];
                pl2 = (int?)row2[plColumnName];

                // Returns the bracketing MTTFd values so the caller can see which grid points the
                // PFHd and PL values came from.
                mttfd1 = (float?)row1["MTTFd"];
                mttfd2 = (float?)row2["MTTFd"];
            }
            catch
            {
            }
        }

        /// <summary>
        /// First tries an exact MTTFd match. Failing that, it brackets by PFHd in columnName1,
        /// because the CategoryB and Category1 columns are empty for part of the MTTFd range. Any
        /// exception is swallowed and leaves rowCollection as it was.
        /// </summary>
        private void GetMTTFdForCatBandCat1(float mttfdValue, float pfhd, string columnName1, List<DataRow> rowCollection)
        {
            bool mttfdFound = false;
            
            try
            {
                //irst find for exact match
                if (!mttfdFound)
                {
                    foreach (DataRow dataRow in this.Rows)
                    {
                        if (dataRow["MTTFd"] == null)
                            continue;

                        // Exact float equality, so a hit happens only when mttfdValue equals the
                        // float stored from the table literal. Adding the row twice makes both
                        // brackets the same grid point.
                        if (dataRow.Field<float>("MTTFd") == mttfdValue)
                        {
                            rowCollection.Add(dataRow);
                            rowCollection.Add(dataRow);
                            mttfdFound = true;
                        }
                    }
                }

                if (!mttfdFound)
                {
                    // Finds the first row whose PFHd falls below pfhd. For example, with CATBPFHd
                    // and pfhd 3.2e-5, rows 3 (3.8e-5) and 3.3 (3.46e-5) are skipped, 3.6
                    // (3.17e-5) matches, and rows 3.3 and 3.6 are added.
                    foreach (DataRow dataRow in this.Rows)
                    {
                        if (dataRow[columnName1] == null)
                            continue;

                        // Field<float?> yields null for an empty cell, so rows outside the
                        // category's filled range fail the HasValue test and are skipped.
                        float? pfhdValue = dataRow.Field<float?>(columnName1);

                        if (pfhdValue.HasValue && pfhdValue < pfhd)
                        {
                            // The previous row in table order is the lower bracket. If the very
                            // first row already matches, it is used for both brackets. If no row
                            // matches, nothing is added.
                            if (Rows.IndexOf(dataRow) > 0)
                                rowCollection.Add(Rows[Rows.IndexOf(dataRow) - 1]);
                            else
                                rowCollection.Add(dataRow);

                            rowCollection.Add(dataRow);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Brackets mttfdValue by MTTFd alone, for the category columns that are filled across more
        /// of the table. isDirect reports whether an exact grid point was found. Exceptions are
        /// swallowed.
        /// </summary>
        private void GetMTTFdForOther(float mttfdValue, List<DataRow> rowCollection, out bool? isDirect)
        {
            bool mttfdFound = false;
            // Starts at false so a non-exact result is distinguishable from the null that
            // CategoryB and Category1 leave in place.
            isDirect = false;
            try
            {
                //irst find for exact match
                if (!mttfdFound)
                {
                    foreach (DataRow dataRow in this.Rows)
                    {
                        if (dataRow["MTTFd"] == null)
                            continue;

                        // On an exact hit the row is added twice, isDirect becomes true and the
                        // scan stops at the first match.
                        if (dataRow.Field<float>("MTTFd") == mttfdValue)
                        {
                            rowCollection.Add(dataRow);
                            rowCollection.Add(dataRow);
                            isDirect = true;
                            mttfdFound = true;
                            break;
                        }
                    }
                }

                if (!mttfdFound)
                {
                    // Finds the first row with MTTFd greater than mttfdValue. For example, 40
                    // skips rows up to 39 and stops at 43, adding rows 39 and 43.
                    foreach (DataRow dataRow in this.Rows)
                    {
                        if (dataRow["MTTFd"] == null)
                            continue;

                        float? mttfd = dataRow.Field<float?>("MTTFd");

                        if (mttfd.HasValue && mttfd > mttfdValue)
                        {
                            // A value below the first row's MTTFd of 3 makes row 0 match, so it
                            // fills both brackets. A value above 100 matches no row and leaves the
                            // list empty.
                            if (Rows.IndexOf(dataRow) > 0)
                                rowCollection.Add(Rows[Rows.IndexOf(dataRow) - 1]);
                            else
                                rowCollection.Add(dataRow);

                            rowCollection.Add(dataRow);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The order of these Columns.Add calls defines the positions used by every object array in
        /// AddData. Each PFHd column is float and each PL column is int.
        /// </summary>
        void AddColumns()
        {
            Columns.Add("MTTFd", typeof(float));
            Columns.Add("CATBPFHd", typeof(float));
            Columns.Add("CATBPL", typeof(int));

            Columns.Add("CAT1PFHd", typeof(float));
            Columns.Add("CAT1PL", typeof(int));

            Columns.Add("CAT2PFHd_L", typeof(float));
            Columns.Add("CAT2PL_L", typeof(int));

            Columns.Add("CAT2PFHd_M", typeof(float));
            Columns.Add("CAT2PL_M", typeof(int));

            Columns.Add("CAT3PFHd_L", typeof(float));
            Columns.Add("CAT3PL_L", typeof(int));

            Columns.Add("CAT3PFHd_M", typeof(float));
            Columns.Add("CAT3PL_M", typeof(int));

            Columns.Add("CAT4PFHd_H", typeof(float));
            Columns.Add("CAT4PL_H", typeof(int));
        }

        /// <summary>
        /// Loads 38 rows with MTTFd ascending from 3 to 100, and each PFHd column descending as
        /// MTTFd rises. Both search helpers depend on this ordering when they take the previous row
        /// as the lower bracket.
        /// </summary>
        void AddData()
        {
            // Values are given in table column order. The double results of Math.Pow and the int
            // literals are stored in the float and int columns, and a null leaves that cell empty.
            Rows.Add(new object[] { 3, 3.8 * Math.Pow(10, -5), 1, null, null, 2.58 * Math.Pow(10, -5), 1, 1.99 * Math.Pow(10, -5), 1, 1.26 * Math.Pow(10, -5), 1, 6.09 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 3.3, 3.46 * Math.Pow(10, -5), 1, null, null, 2.33 * Math.Pow(10, -5), 1, 1.79 * Math.Pow(10, -5), 1, 1.13 * Math.Pow(10, -5), 1, 5.41 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 3.6, 3.17 * Math.Pow(10, -5), 1, null, null, 2.13 * Math.Pow(10, -5), 1, 1.62 * Math.Pow(10, -5), 1, 1.03 * Math.Pow(10, -5), 1, 4.86 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 3.9, 2.93 * Math.Pow(10, -5), 1, null, null, 1.95 * Math.Pow(10, -5), 1, 1.48 * Math.Pow(10, -5), 1, 9.37 * Math.Pow(10, -6), 2, 4.40 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 4.3, 2.65 * Math.Pow(10, -5), 1, null, null, 1.76 * Math.Pow(10, -5), 1, 1.33 * Math.Pow(10, -5), 1, 8.39 * Math.Pow(10, -6), 2, 3.89 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 4.7, 2.43 * Math.Pow(10, -5), 1, null, null, 1.60 * Math.Pow(10, -5), 1, 1.20 * Math.Pow(10, -5), 1, 7.58 * Math.Pow(10, -6), 2, 3.48 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 5.1, 2.24 * Math.Pow(10, -5), 1, null, null, 1.47 * Math.Pow(10, -5), 1, 1.10 * Math.Pow(10, -5), 1, 6.91 * Math.Pow(10, -6), 2, 3.15 * Math.Pow(10, -6), 2, null, null });
            Rows.Add(new object[] { 5.6, 2.04 * Math.Pow(10, -5), 1, null, null, 1.33 * Math.Pow(10, -5), 1, 9.87 * Math.Pow(10, -6), 2, 6.21 * Math.Pow(10, -6), 2, 2.80 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 6.2, 1.84 * Math.Pow(10, -5), 1, null, null, 1.19 * Math.Pow(10, -5), 1, 8.80 * Math.Pow(10, -6), 2, 5.53 * Math.Pow(10, -6), 2, 2.47 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 6.8, 1.68 * Math.Pow(10, -5), 1, null, null, 1.08 * Math.Pow(10, -5), 1, 7.93 * Math.Pow(10, -6), 2, 4.98 * Math.Pow(10, -6), 2, 2.20 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 7.5, 1.52 * Math.Pow(10, -5), 1, null, null, 9.75 * Math.Pow(10, -6), 2, 7.10 * Math.Pow(10, -6), 2, 4.45 * Math.Pow(10, -6), 2, 1.95 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 8.2, 1.39 * Math.Pow(10, -5), 1, null, null, 8.87 * Math.Pow(10, -6), 2, 6.43 * Math.Pow(10, -6), 2, 4.02 * Math.Pow(10, -6), 2, 1.74 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 9.1, 1.25 * Math.Pow(10, -5), 1, null, null, 7.94 * Math.Pow(10, -6), 2, 5.71 * Math.Pow(10, -6), 2, 3.57 * Math.Pow(10, -6), 2, 1.53 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 10, 1.14 * Math.Pow(10, -5), 1, null, null, 7.18 * Math.Pow(10, -6), 2, 5.14 * Math.Pow(10, -6), 2, 3.21 * Math.Pow(10, -6), 2, 1.36 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 11, 1.04 * Math.Pow(10, -5), 1, null, null, 6.44 * Math.Pow(10, -6), 2, 4.53 * Math.Pow(10, -6), 2, 2.81 * Math.Pow(10, -6), 3, 1.18 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 12, 9.51 * Math.Pow(10, -6), 2, null, null, 5.84 * Math.Pow(10, -6), 2, 4.04 * Math.Pow(10, -6), 2, 2.49 * Math.Pow(10, -6), 3, 1.04 * Math.Pow(10, -6), 3, null, null });
            Rows.Add(new object[] { 13, 8.78 * Math.Pow(10, -6), 2, null, null, 5.33 * Math.Pow(10, -6), 2, 3.64 * Math.Pow(10, -6), 2, 2.23 * Math.Pow(10, -6), 3, 9.21 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 15, 7.61 * Math.Pow(10, -6), 2, null, null, 4.53 * Math.Pow(10, -6), 2, 3.01 * Math.Pow(10, -6), 2, 1.82 * Math.Pow(10, -6), 3, 7.44 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 16, 7.13 * Math.Pow(10, -6), 2, null, null, 4.21 * Math.Pow(10, -6), 2, 2.77 * Math.Pow(10, -6), 3, 1.67 * Math.Pow(10, -6), 3, 6.76 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 18, 6.34 * Math.Pow(10, -6), 2, null, null, 3.68 * Math.Pow(10, -6), 2, 2.37 * Math.Pow(10, -6), 3, 1.41 * Math.Pow(10, -6), 3, 5.67 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 20, 5.71 * Math.Pow(10, -6), 2, null, null, 3.26 * Math.Pow(10, -6), 2, 2.06 * Math.Pow(10, -6), 3, 1.22 * Math.Pow(10, -6), 3, 4.85 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 22, 5.19 * Math.Pow(10, -6), 2, null, null, 2.93 * Math.Pow(10, -6), 3, 1.82 * Math.Pow(10, -6), 3, 1.07 * Math.Pow(10, -6), 3, 4.21 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 24, 4.76 * Math.Pow(10, -6), 2, null, null, 2.65 * Math.Pow(10, -6), 3, 1.62 * Math.Pow(10, -6), 3, 9.47 * Math.Pow(10, -7), 4, 3.70 * Math.Pow(10, -7), 4, null, null });
            Rows.Add(new object[] { 27, 4.23 * Math.Pow(10, -6), 2, null, null, 2.32 * Math.Pow(10, -6), 3, 1.39 * Math.Pow(10, -6), 3, 8.04 * Math.Pow(10, -7), 4, 3.10 * Math.Pow(10, -7), 4, null, null });
            // From MTTFd 30 upward the CategoryB pair is empty and the Category1 and Category4
            // pairs are filled, the reverse of the rows above.
            Rows.Add(new object[] { 30, null, null, 3.80 * Math.Pow(10, -6), 2, 2.06 * Math.Pow(10, -6), 3, 1.21 * Math.Pow(10, -6), 3, 6.94 * Math.Pow(10, -7), 4, 2.65 * Math.Pow(10, -7), 4, 9.54 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 33, null, null, 3.46 * Math.Pow(10, -6), 2, 1.85 * Math.Pow(10, -6), 3, 1.06 * Math.Pow(10, -6), 3, 5.94 * Math.Pow(10, -7), 4, 2.30 * Math.Pow(10, -7), 4, 8.57 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 36, null, null, 3.17 * Math.Pow(10, -6), 2, 1.67 * Math.Pow(10, -6), 3, 9.39 * Math.Pow(10, -7), 4, 5.16 * Math.Pow(10, -7), 4, 2.01 * Math.Pow(10, -7), 4, 7.77 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 39, null, null, 2.93 * Math.Pow(10, -6), 3, 1.53 * Math.Pow(10, -6), 3, 8.40 * Math.Pow(10, -7), 4, 4.53 * Math.Pow(10, -7), 4, 1.78 * Math.Pow(10, -7), 4, 7.11 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 43, null, null, 2.65 * Math.Pow(10, -6), 3, 1.37 * Math.Pow(10, -6), 3, 7.34 * Math.Pow(10, -7), 4, 3.87 * Math.Pow(10, -7), 4, 1.54 * Math.Pow(10, -7), 4, 6.37 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 47, null, null, 2.43 * Math.Pow(10, -6), 3, 1.24 * Math.Pow(10, -6), 3, 6.49 * Math.Pow(10, -7), 4, 3.35 * Math.Pow(10, -7), 4, 1.34 * Math.Pow(10, -7), 4, 5.76 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 51, null, null, 2.24 * Math.Pow(10, -6), 3, 1.13 * Math.Pow(10, -6), 3, 5.80 * Math.Pow(10, -7), 4, 2.93 * Math.Pow(10, -7), 4, 1.19 * Math.Pow(10, -7), 4, 5.26 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 56, null, null, 2.04 * Math.Pow(10, -6), 3, 1.02 * Math.Pow(10, -6), 3, 5.10 * Math.Pow(10, -7), 4, 2.52 * Math.Pow(10, -7), 4, 1.03 * Math.Pow(10, -7), 4, 4.73 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 62, null, null, 1.84 * Math.Pow(10, -6), 3, 9.06 * Math.Pow(10, -7), 4, 4.43 * Math.Pow(10, -7), 4, 2.13 * Math.Pow(10, -7), 4, 8.84 * Math.Pow(10, -8), 5, 4.22 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 68, null, null, 1.68 * Math.Pow(10, -6), 3, 8.17 * Math.Pow(10, -7), 4, 3.90 * Math.Pow(10, -7), 4, 1.84 * Math.Pow(10, -7), 4, 7.68 * Math.Pow(10, -8), 5, 3.80 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 75, null, null, 1.52 * Math.Pow(10, -6), 3, 7.31 * Math.Pow(10, -7), 4, 3.40 * Math.Pow(10, -7), 4, 1.57 * Math.Pow(10, -7), 4, 6.62 * Math.Pow(10, -8), 5, 3.41 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 82, null, null, 1.39 * Math.Pow(10, -6), 3, 6.61 * Math.Pow(10, -7), 4, 3.01 * Math.Pow(10, -7), 4, 1.35 * Math.Pow(10, -7), 4, 5.79 * Math.Pow(10, -8), 5, 3.08 * Math.Pow(10, -8), 5 });
            Rows.Add(new object[] { 91, null, null, 1.25 * Math.Pow(10, -6), 3, 5.88 * Math.Pow(10, -7), 4, 2.61 * Math.Pow(10, -7), 4, 1.14 * Math.Pow(10, -7), 4, 4.94 * Math.Pow(10, -8), 5, 2.74 * Math.Pow(10, -8), 5 });
            // The last row caps the grid. An MTTFd search above 100 finds no upper bracket, so the
            // outputs stay null.
            Rows.Add(new object[] { 100, null, null, 1.14 * Math.Pow(10, -6), 3, 5.28 * Math.Pow(10, -7), 4, 2.29 * Math.Pow(10, -7), 4, 1.01 * Math.Pow(10, -7), 4, 4.29 * Math.Pow(10, -8), 5, 2.47 * Math.Pow(10, -8), 5 });
        }


    }
}
