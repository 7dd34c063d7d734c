/*
 * Converts bound values for WPF bindings into Visibility, bool, font-size, text and image results.
 * EnableORVisibilityConverter serves both multi-bindings and single bindings: the
 * ConverterParameter text picks one named rule in a switch, and each rule reads its inputs by
 * fixed position. In most rules an input still set to DependencyProperty.UnsetValue is skipped and
 * counted as false or empty rather than cast, while the rules that loop over all inputs catch
 * InvalidCastException and give a fixed result. The other three converters each apply one rule:
 * scaling a font size, splitting text at a {0} placeholder, and matching the value against the
 * parameter, with a path back for true. Converting back otherwise gives an empty array, the value
 * unchanged, or null.
 */
namespace EVRIVIK.Project.ViewModel
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    /// <summary>
    ///  ComboBoxEmptyString gui objects to visibilty objects.
    /// </summary>
    public class EnableORVisibilityConverter : IMultiValueConverter, IValueConverter
    {
        #region Convert
        /// <summary>
        /// Convert method combines many conditions to get visibility based of parameter
        /// </summary>
        /// <param name="values">number of conditions.</param>
        /// <param name="targetType">The Target Type.</param>
        /// <param name="parameter">The Parameter for type</param>
        /// <param name="culture">The Culture Info.</param>
        /// <returns>based on conditions value will be returned.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // These scratch locals are shared by every case and start as false or empty, so an
            // input left as DependencyProperty.UnsetValue, which the cases skip rather than cast,
            // counts as false or as an empty string. clVis starts at Collapsed for the same reason
            // in the Visibility cases.
            bool tempupdated = false;
            bool templocked = false;
            bool tempenableflag = false;
            string tempmatchvalue = string.Empty;
            Visibility clVis = Visibility.Collapsed;
            // The ConverterParameter must be non-null, because its ToString() text selects the
            // rule; the text must match a case label exactly, letter case included, or the default
            // gives false. Each case reads values by fixed index, so the binding must supply at
            // least as many values as the highest index that case can reach, and each set value
            // must be of the type it is cast to: bool, string, int or Visibility.
            switch (parameter.ToString())
            {
                // values[0] is text and values[1] a bool flag; a null text is read as empty
                // through the ?? fallback. Example: "Pump1" with true gives Hidden, while "" with
                // true, or "Pump1" with false, gives Visible.
                case "UNIQUENAME":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempmatchvalue = (values[0] ?? string.Empty).ToString();
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        tempenableflag = (bool)values[1];
                    }
                    if (!string.IsNullOrEmpty(tempmatchvalue) && tempenableflag)
                    {
                        return Visibility.Hidden;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }

                // Returns a bool, not a Visibility: true only when at least one of the first two
                // flags is true and the text in values[2] is non-empty. Example: false, true, "A"
                // gives true; true, true, "" gives false.
                case "S2ENABLE":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    if (values[2] != DependencyProperty.UnsetValue)
                    {
                        tempmatchvalue = (values[2] ?? string.Empty).ToString();
                    }
                    if ((tempupdated || templocked) && !string.IsNullOrEmpty(tempmatchvalue))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // Visibility is the inverse of having text: non-empty gives Hidden, while empty,
                // null or unset gives Visible. Hidden rather than Collapsed keeps the element's
                // layout space.
                case "WARNINGVISIBLE1PARAMS":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempmatchvalue = (values[0] ?? string.Empty).ToString();
                    }
                    if (!string.IsNullOrEmpty(tempmatchvalue))
                    {
                        return Visibility.Hidden;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                // Hidden when either flag is true; Visible only when both are false or unset, the
                // opposite of Bool2ORRetVis below apart from using Hidden instead of Collapsed.
                case "WARNINGVISIBLE2PARAMS":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    if (tempupdated || templocked)
                    {
                        return Visibility.Hidden;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                // Plain OR of two flags mapped to Visible or Collapsed; an unset flag adds nothing
                // to the OR.
                case "Bool2ORRetVis":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    if (tempupdated || templocked)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                // Works as an AND of two flags. When values[0] is false or unset the case returns
                // before reading values[1], so a one-element array is enough in that state.
                case "IsoANDEXPERTMODE":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (!tempupdated)
                    {
                        return Visibility.Collapsed;
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    return (tempupdated && templocked) ? Visibility.Visible : Visibility.Collapsed;
                // Same gate as IsoANDEXPERTMODE but as a bool and with the first branch flipped: a
                // false or unset values[0] gives true, and only a true values[0] makes the result
                // depend on values[1]. Example: false, false gives true; true, false gives false.
                case "RetBoolIsoANDEXPERTMODE":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (!tempupdated)
                    {
                        return true;
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    return (tempupdated && templocked) ? true : false;
                // Extends the previous rule to three flags: a false or unset values[0] gives true;
                // otherwise the result is values[1] AND values[2], with unset ones counting as
                // false.
                case "RetBoolIsoANDEXPERTMODE2":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (!tempupdated)
                    {
                        return true;
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    tempenableflag = false;
                    if (values[2] != DependencyProperty.UnsetValue)
                    {
                        tempenableflag = (bool)values[2];
                    }
                    return (tempupdated && templocked && tempenableflag) ? true : false;
                // All four values must be set, or the result is Collapsed. Visible when either
                // pair, values[0] with values[1] or values[2] with values[3], is all true.
                // Example: true, false, true, true gives Visible through the second pair.
                case "BoolANDOR":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0] && (bool)values[1])
                        {
                            return Visibility.Visible;
                        }
                        if ((bool)values[2] && (bool)values[3])
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // Visible only for values[0] true and values[1] false; every other combination,
                // including both unset, gives Hidden.
                case "Step1Warning":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    if (tempupdated && !templocked)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Hidden;
                    }
                // values[0] acts as a gate, but only a set false closes it; an unset gate is
                // passed over and the OR of values[1] and values[2] decides. Both OR inputs must
                // be set, else Collapsed. Example: unset, false, true gives Visible.
                case "Bool3Params":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        if (!(bool)values[0])
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    if (values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[1] || (bool)values[2])
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // Same gate rule as Bool3Params with three OR inputs in values[1] to values[3],
                // all of which must be set.
                case "Bool4Params":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        if (!(bool)values[0])
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    if (values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[1] || (bool)values[2] || (bool)values[3])
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // Same gate rule with four OR inputs in values[1] to values[4]; one unset input
                // among them gives Collapsed even if another is true.
                case "Bool5Params":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        if (!(bool)values[0])
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    if (values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue && values[4] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[1] || (bool)values[2] || (bool)values[3] || (bool)values[4])
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // The AND gate on values[0] and values[1] is applied only when both are set; if
                // either is unset the gate is skipped. The result is then Visible when both
                // values[2] and values[3] are set and at least one is true. Example: true, true,
                // false, true gives Visible; true, false, true, true gives Collapsed.
                case "Bool2And2ORParams":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        if (!(bool)values[0] || !(bool)values[1])
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    if (values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[2] || (bool)values[3])
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // Bool form of the three-value gate, but stricter than Bool3Params: all three must
                // be set and values[0] must be true, then values[1] OR values[2] gives true.
                case "RetBool3Params":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0])
                        {
                            if ((bool)values[1] || (bool)values[2])
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                // True when all four are set and values[0] holds together with either both
                // values[1] and values[2], or values[3]. Example: true, false, true, true gives
                // true through values[3].
                case "RetBool4Params":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0] && (bool)values[1] && (bool)values[2])
                        {
                            return true;
                        }
                        if ((bool)values[0] && (bool)values[3])
                        {
                            return true;
                        }
                    }
                    return false;
                // ANDs every element in order and stops at the first false. The foreach casts each
                // element to bool, so a non-bool element such as UnsetValue throws
                // InvalidCastException, which the catch turns into Visible. Order matters: true,
                // unset, false gives Visible because the cast fails before the false is reached,
                // while false, unset gives Collapsed. An empty array gives Visible.
                case "BoolAllTrue":
                    try
                    {
                        tempupdated = true;
                        foreach (bool tempItem in values)
                        {
                            tempupdated &= tempItem;
                            if (!tempupdated)
                            {
                                return Visibility.Collapsed;
                            }
                        }
                        return Visibility.Visible;
                    }
                    catch (System.InvalidCastException)
                    {
                        return Visibility.Visible;
                    }

                // tempupdated starts false and ORs each element in, so the first true gives
                // Collapsed; all false, an empty array, or a non-bool element met before any true
                // gives Visible.
                case "BoolAllFalse":
                    try
                    {
                        foreach (bool tempItem in values)
                        {
                            tempupdated |= tempItem;
                            if (tempupdated)
                            {
                                return Visibility.Collapsed;
                            }
                        }
                        return Visibility.Visible;
                    }
                    catch (System.InvalidCastException)
                    {
                        return Visibility.Visible;
                    }

                // Bool form of BoolAllTrue with the same order rule: the first false gives false,
                // and a cast failure met first gives true.
                case "RetBoolAllTrue":
                    try
                    {
                        tempupdated = true;
                        foreach (bool tempItem in values)
                        {
                            tempupdated &= tempItem;
                            if (!tempupdated)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // True only when both are set with values[0] false and values[1] true. Either one
                // unset gives true, and so does a cast failure.
                case "RetBoolORTrue":
                    try
                    {
                        if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                        {
                            tempupdated = (bool)values[0];
                            templocked = (bool)values[1];

                            if (tempupdated || !templocked)
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // Needs nine values; values[5] is only tested for being set. With all nine set, a
                // false values[0] gives false, and every other path gives true only when values[8]
                // is true, either inside the nested checks or through the closing return, so the
                // result equals values[0] AND values[8]. Example: values[0] true, values[1] false
                // and values[8] true give true through the closing return.
                case "RetBoolAND1OR3OR2OR5":
                    try
                    {
                        if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue &&
                            values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue && values[6] != DependencyProperty.UnsetValue && values[7] != DependencyProperty.UnsetValue &&
                            values[8] != DependencyProperty.UnsetValue)
                        {
                            if ((bool)values[0])
                            {
                                if ((bool)values[1])
                                {
                                    if ((bool)values[8] && (bool)values[2])
                                    {
                                        if ((bool)values[3] || (bool)values[4])
                                        {
                                            return true;
                                        }
                                    }
                                    if ((bool)values[8] && (bool)values[6] && (bool)values[7])
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        // Reached when any value is unset, or when values[0] is true and no nested
                        // check returned. If values[8] is itself unset, this cast throws
                        // InvalidCastException and the catch gives true.
                        return (bool)values[8];
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // Eight-value form of the rule above, with values[7] in the role of values[8] and
                // values[5] with values[6] as the second pair. With all eight set the result
                // equals values[0] AND values[7].
                case "RetBoolAND1OR3OR2OR":
                    try
                    {
                        if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue &&
                            values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue && values[6] != DependencyProperty.UnsetValue && values[7] != DependencyProperty.UnsetValue)
                        {
                            if ((bool)values[0])
                            {
                                if ((bool)values[1])
                                {
                                    if ((bool)values[7] && (bool)values[2])
                                    {
                                        if ((bool)values[3] || (bool)values[4])
                                        {
                                            return true;
                                        }
                                    }
                                    if ((bool)values[7] && (bool)values[5] && (bool)values[6])
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        // Same fallback as above: with some value unset the result is values[7],
                        // and an unset values[7] ends in the catch, which gives true.
                        return (bool)values[7];
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // With all four set, a false values[0] gives false, and values[0] true with
                // values[1] and values[2] true gives values[3]. Every other case, including
                // values[0] true with values[1] false, or any value unset, gives true.
                case "RetBoolAND1OR3AND":
                    try
                    {
                        if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
                        {
                            if ((bool)values[0])
                            {
                                if ((bool)values[1] && (bool)values[2])
                                {
                                    if ((bool)values[3])
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // Bool form of BoolAllFalse: the first true gives false; all false, an empty
                // array, or a cast failure met first gives true.
                case "RetBoolAllFalse":
                    try
                    {
                        foreach (bool tempItem in values)
                        {
                            tempupdated |= tempItem;
                            if (tempupdated)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // Needs eight set values. Visible when values[0] holds with any of values[1] to
                // values[3], or when values[4] alone is true, or when values[5] holds with
                // values[6] or values[7]. Example: only values[4] true gives Visible.
                case "Bool5Params2Sets":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue &&
                        values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue && values[6] != DependencyProperty.UnsetValue && values[7] != DependencyProperty.UnsetValue)
                    {
                        if (((bool)values[0] && ((bool)values[1] || (bool)values[2] || (bool)values[3])) || (bool)values[4])
                        {
                            return Visibility.Visible;
                        }
                        if ((bool)values[5])
                        {
                            if ((bool)values[6] || (bool)values[7])
                            {
                                return Visibility.Visible;
                            }
                        }
                    }
                    return Visibility.Collapsed;
                // Two gated groups over seven set values: values[0] with any of values[1] to
                // values[3], or values[4] with values[5] or values[6]; either group gives Visible.
                case "Bool4Params2Sets":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue &&
                        values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue && values[6] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0])
                        {
                            if ((bool)values[1] || (bool)values[2] || (bool)values[3])
                            {
                                return Visibility.Visible;
                            }
                        }
                        if ((bool)values[4])
                        {
                            if ((bool)values[5] || (bool)values[6])
                            {
                                return Visibility.Visible;
                            }
                        }
                    }
                    return Visibility.Collapsed;
                // Same pattern over six set values: values[0] with values[1] or values[2], or
                // values[3] with values[4] or values[5].
                case "Bool3Params2Sets":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue &&
                        values[3] != DependencyProperty.UnsetValue && values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0])
                        {
                            if ((bool)values[1] || (bool)values[2])
                            {
                                return Visibility.Visible;
                            }
                        }
                        if ((bool)values[3])
                        {
                            if ((bool)values[4] || (bool)values[5])
                            {
                                return Visibility.Visible;
                            }
                        }
                    }
                    return Visibility.Collapsed;
                // values[0] is a flag and values[1] is read through ToString(), so a number works
                // too. Visible only when the flag is true and the text is empty, null or exactly
                // "0", or when either input is unset. Example: true, "15" gives Collapsed; true,
                // "0" gives Visible; false with any text gives Collapsed.
                case "BoolANDString":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        if ((bool)values[0] && !string.IsNullOrEmpty((values[1] ?? string.Empty).ToString()) && !(values[1] ?? string.Empty).ToString().Equals("0"))
                        {
                            //// if PIOperationMinutes is 0 is considered as Empty and red colour should not be there
                            return Visibility.Collapsed;
                        }
                        else if (!(bool)values[0])
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    return Visibility.Visible;
                // Returns the negated flag as a bool; unset gives true.
                case "BoolInverse":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    return !tempupdated ? true : false;
                case "BoolToVisInverse":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    return tempupdated ? Visibility.Collapsed : Visibility.Visible;
                // Visible has the underlying value 0 in the Visibility enum, so the byte test asks
                // whether the input is Visible. Visible gives Collapsed; Hidden, Collapsed or
                // unset gives Visible.
                case "VisInverse":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        clVis = (Visibility)values[0];
                    }
                    return (byte)clVis == (byte)0 ? Visibility.Collapsed : Visibility.Visible;
                // Same byte test as a bool: Visible gives false, Hidden or Collapsed gives true,
                // and unset, which leaves clVis at Collapsed, gives true.
                case "VisToBoolInverse":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        clVis = (Visibility)values[0];
                    }
                    return ((byte)clVis == (byte)0 ? false : true);
                // Maps a flag to Visible or Hidden, so a false or unset flag keeps the element's
                // layout space; BoolToVisHideInverse below swaps the two results.
                case "BoolToVisHide":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    return tempupdated ? Visibility.Visible : Visibility.Hidden;
                case "BoolToVisHideInverse":
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    return tempupdated ? Visibility.Hidden : Visibility.Visible;
                // Each element must be a boxed Visibility. Any Visible element gives false; none
                // Visible, or an empty array, gives true. A non-Visibility element such as
                // UnsetValue throws InvalidCastException and gives true, unless a Visible element
                // came earlier.
                case "MultiVisToBoolInverse":
                    try
                    {
                        foreach (Visibility tempItem in values)
                        {
                            if ((byte)tempItem == (byte)0)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                    catch (System.InvalidCastException)
                    {
                        return true;
                    }

                // True only for values[0] false and values[1] true with both set;
                // RetVisTrueAndFalse below gives the same test as Visible or Collapsed.
                case "RetBoolTrueAndFalse":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                        templocked = (bool)values[1];

                        if (!tempupdated && templocked)
                        {
                            return true;
                        }
                    }
                    return false;
                case "RetVisTrueAndFalse":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                        templocked = (bool)values[1];

                        if (!tempupdated && templocked)
                        {
                            return Visibility.Visible;
                        }
                    }
                    return Visibility.Collapsed;
                // Four inputs: (values[0] OR values[1]) AND non-empty text in values[2] AND
                // values[3]. Unset inputs count as false or empty. Example: true, false, "A", true
                // gives true; true, false, "A", false gives false.
                case "RetBoolORAND":
                    tempenableflag = false;
                    if (values[0] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                    }
                    if (values[1] != DependencyProperty.UnsetValue)
                    {
                        templocked = (bool)values[1];
                    }
                    if (values[2] != DependencyProperty.UnsetValue)
                    {
                        tempmatchvalue = (values[2] ?? string.Empty).ToString();
                    }
                    if (values[3] != DependencyProperty.UnsetValue)
                    {
                        tempenableflag = (bool)values[3];
                    }
                    if ((tempupdated || templocked) && (!string.IsNullOrEmpty(tempmatchvalue) && tempenableflag))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                // A ready flag hides the warning only when both cycle parts are 0 or more. The
                // return line reads values[2] again, and an unset values[2] gives Hidden.
                case "Step4Warning":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
                    {
                        // The two cycle parts are unboxed straight to int, so these bindings must
                        // deliver boxed int values; a boxed long or double here throws
                        // InvalidCastException, which this case does not catch. Example: 30, 2,
                        // true gives Hidden; 30, -1, true falls to the final return and gives
                        // Visible.
                        int cyclesecs = (int)values[0];
                        int cyclemins = (int)values[1];
                        bool readyFlag = (bool)values[2];
                        if ((cyclesecs > -1 && cyclemins > -1) && readyFlag)
                        {
                            return Visibility.Hidden;
                        }
                    }
                    return (values[2] is bool && (bool)values[2]) ? Visibility.Visible : Visibility.Hidden;
                // values[0] must be a boxed int when set; the && checks UnsetValue first, so an
                // unset input skips the cast and gives false. Example: 3 gives true; 0 or a
                // negative count gives false.
                case "RetBoolonCount":
                    if ((values[0] != DependencyProperty.UnsetValue) && ((int)values[0] > 0))
                    {
                        return true;
                    }
                    return false;
                // True only when all three are set and values[0] and values[1] are true while
                // values[2] is false; any unset input gives false.
                case "Utilizepl":
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                        templocked = (bool)values[1];
                        tempenableflag = (bool)values[2];

                        if (tempupdated && templocked && !tempenableflag)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                // Unlike the other all-element cases, a cast failure here gives false, so an unset
                // or non-bool element makes the result false unless an earlier false already
                // returned. An empty array gives true.
                case "RetBoolifAllTrue":
                    try
                    {
                        foreach (bool tempItem in values)
                        {
                            if (tempItem == false)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                    catch (System.InvalidCastException)
                    {
                        return false;
                    }

                // values[2] is read whenever the first two are set, so the array must hold at
                // least three values; an unset values[2] counts as false. The result is false
                // only for v0 AND v1 AND NOT v2.
                case "RetBoolFalseforTrueAndFalse":
                    tempenableflag = false;
                    if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)values[0];
                        templocked = (bool)values[1];
                        // The && checks UnsetValue before the cast, so an unset values[2] counts
                        // as false without throwing. Example: true, true, false gives false; true,
                        // true, true gives true.
                        tempenableflag = values[2] != DependencyProperty.UnsetValue && (bool)values[2];
                        if (tempupdated && templocked && !tempenableflag)
                        {
                            return false;
                        }
                    }
                    return true;
                // An unrecognised parameter gives a bool false whatever the target type.
                default:
                    return false;
            }
        }

        /// <summary>
        ///  Converts back method
        /// </summary>
        /// <param name="value">The Values</param>
        /// <param name="targetTypes">The Target Types.</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture Info.</param>
        /// <returns>empty.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Gives back no source values; none of the rules above can be undone from a single
            // result.
            return new object[0];
        }
        #endregion

        #region IValueConverter Members

        /// <summary>
        ///  Convert method
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The Target Type.</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture Info.</param>
        /// <returns>The Object.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool tempupdated = false;
            Visibility clVis = Visibility.Collapsed;
            // BoolInverse, BoolToVisInverse and VisInverse mirror their namesakes in the
            // multi-value Convert, with value in place of values[0]; here too the parameter must
            // be non-null.
            switch (parameter.ToString())
            {
                case "BoolInverse":
                    if (value != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)value;
                    }
                    return !tempupdated ? true : false;
                case "BoolToVisInverse":
                    if (value != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)value;
                    }
                    return tempupdated ? Visibility.Collapsed : Visibility.Visible;
                case "VisInverse":
                    if (value != DependencyProperty.UnsetValue)
                    {
                        clVis = (Visibility)value;
                    }
                    return (byte)clVis == (byte)0 ? Visibility.Collapsed : Visibility.Visible;
                // Turns a file path into a BitmapImage; a null, non-string or empty value, or a
                // path with no file behind it, gives null.
                case "imageconverter":
                    if (value == null)
                    {
                        return null;
                    }

                    string strimagepath = value as string;
                    if (string.IsNullOrEmpty(strimagepath))
                    {
                        return null;
                    }

                    if (!File.Exists(strimagepath))
                    {
                        return null;
                    }

                    BitmapImage templogofile = new BitmapImage();
                    using (FileStream stream = File.OpenRead(strimagepath))
                    {
                        templogofile.BeginInit();
                        // OnLoad makes EndInit read and decode the whole stream at once, so the
                        // bitmap stays usable after the using block closes the file, and the file
                        // is not held open. Errors from opening or decoding the file are not
                        // caught here.
                        templogofile.CacheOption = BitmapCacheOption.OnLoad;
                        templogofile.StreamSource = stream;
                        templogofile.EndInit();
                    }
                    return templogofile;
                // Maps a flag to Visible or Collapsed; unset gives Collapsed.
                case "BoolToVis":
                    if (value != DependencyProperty.UnsetValue)
                    {
                        tempupdated = (bool)value;
                    }
                    return tempupdated ? Visibility.Visible : Visibility.Collapsed;
                // Unknown parameters give a bool false, as in the multi-value Convert.
                default:
                    return false;
            }
        }

        /// <summary>
        ///  Converts the back.
        /// </summary>
        /// <param name="value">The Values</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The Target value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the target value back unchanged, without undoing the parameter's rule; for
            // BoolInverse, a true shown in the view is written back as true.
            return value;
        }

        #endregion
    }

    /// <summary>
    /// Terms the font converter.
    /// </summary>
    public class TermsFontConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 9 is the result for a zero value or a value that is not a boxed double, such as a
            // boxed int or null.
            double result = 9;
            if (value is double)
            {
                double valuedouble = (double)value;
                if (valuedouble != 0)
                {
                    // Halves the size and adds 2. Example: 20 gives 12, and 7 gives 5.5.
                    result = (valuedouble / 2) + 2;
                }
            }

            return result;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null whatever the value.
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Resouce string parser converter.
    /// </summary>
    public class ResourceStringParser : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only strings are split; any other value, including null, is returned as is by the
            // last line.
            if (value is string)
            {
                string tempvalue = (string)value;
                if (parameter == null)
                {
                    ////Get entire string
                    return tempvalue;
                }
                else
                {
                    int tmpresult = 0;
                    string tempresult = string.Empty;
                    // The parameter must be a string when non-null, since it is cast directly. "1"
                    // takes the text before the first {0} and "2" the text after it; the +3 skips
                    // the three characters of the placeholder. Example: "Press {0} now" gives
                    // "Press " for "1" and " now" for "2". Any other number, a non-numeric
                    // parameter, or text without {0} gives an empty string.
                    if (int.TryParse((string)parameter, out tmpresult))
                    {
                        int tempsubstringstart = tempvalue.IndexOf("{0}");

                        if (tmpresult == 1 && tempsubstringstart != -1)
                        {
                            ////Get string left to {0}
                            tempresult = tempvalue.Substring(0, tempsubstringstart);
                        }
                        else if (tmpresult == 2 && tempsubstringstart != -1)
                        {
                            ////Get string right to {0}
                            tempresult = tempvalue.Substring(tempsubstringstart + 3);
                        }
                    }

                    return tempresult;
                }
            }

            return value;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null whatever the value.
            return null;
        }

        #endregion
    }

    /// <summary>
    /// EnumerationToBoolConverter Class
    /// </summary>
    public class EnumerationToBoolConverter : IValueConverter
    {
        #region Methods
        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The Target Type.</param>
        /// <param name="param">The Parameter</param>
        /// <param name="culture">The Culture Info.</param>
        /// <returns>The Object.</returns>
        public object Convert(object value, Type targetType, object param, CultureInfo culture)
        {
            // Equals compares type as well as value, so the parameter must be of the same type as
            // the bound value, for example a boxed enum member rather than its name as a string.
            // Null on either side gives false.
            if (value == null || param == null)
            {
                return false;
            }

            if (value.Equals(param))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert Back method
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="param">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The target value.</returns>
        public object ConvertBack(object value, Type targetType, object param, CultureInfo culture)
        {
            // A true from the view writes the parameter back to the source. A false returns
            // Binding.DoNothing, which leaves the source as it is, so a false does not replace the
            // current source value. Null or a non-bool value gives null.
            object objTemp = null;
            if (value != null)
            {
                if (value is bool)
                {
                    if (value.Equals(true))
                    {
                        objTemp = param;
                    }
                    else
                    {
                        objTemp = Binding.DoNothing;
                    }
                }
            }

            return objTemp;
        }
        #endregion
    }
}
