/*
 * Turns a validation Result into a list of WPF inline runs, so that quantity symbols such as
 * MTTF_D, PFH_D and T_10D appear with a subscripted tail. A Result without a Context gives its
 * message as one plain run. With a Context, a few known message IDs are built from localized
 * templates: the text before and after "{0}" is placed around the symbol, an entity-name prefix
 * may come first, and some cases add a value after it. For the T10d messages without a value, the
 * Result's own message is tokenized and passed to the token overload. Every subscript run gets its
 * font size from GetFontBindingForSubscript.
 */
using System;
using EVRIVIK.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Collections.Generic;
using EVRIVIK.Model;
using EVRIVIK.Project.Controls;

namespace EVRIVIK.Project.ViewModel
{
    internal static class InlineMessageGenerator
    {
        internal static List<Inline> GetAllInlineElements(Result result)
        {
            List<Inline> inlines = new List<Inline>();

            // A missing Context means no entity name or value to show, so the message is used as
            // is; the later null checks on Context in each case can then only ever see a non-null
            // Context.
            if (result.Context == null)
            {
                inlines.Add(new Run(result.Message));
                return inlines;
            }

            String MessageId = result.MessageID;

            // Any ID not listed here falls through to the default branch and is shown as the plain
            // message.
            switch (MessageId)
            {
                // The result reads as "Entity : MTTF_D, <test channel> > 1/2 MTTF_D, <functional
                // channel> <localized text>", with the prefix left out when the entity name is
                // null or empty.
                case "Err_SB_MTTFdTE_Not_Set":
                {
                    if (result.Context != null && (!String.IsNullOrEmpty(result.Context.NameofEntity)))
                    {
                        Run entityRun = new Run(result.Context.NameofEntity + " : ");
                        inlines.Add(entityRun);
                    }

                    Run run1 = new Run("MTTF");
                    inlines.Add(run1);
                    Run run2 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
                    Binding binding = GetFontBindingForSubscript();
                    run2.SetBinding(Run.FontSizeProperty, binding);
                    inlines.Add(run2);

                    Run run3 = new Run(", " + Localization.Category_Testchannel + " > 1/2 ");
                    inlines.Add(run3);

                    Run run4 = new Run("MTTF");
                    inlines.Add(run4);
                    Run run5 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
                    Binding binding2 = GetFontBindingForSubscript();
                    run5.SetBinding(Run.FontSizeProperty, binding2);
                    inlines.Add(run5);

                    Run run6 = new Run(", " + Localization.Category_Functionalchannel + " ");
                    inlines.Add(run6);

                    Run run7 = new Run(Localization.Err_SB_MTTFdTE_Not_Set);
                    inlines.Add(run7);
                }
                    break;

                case "Err_MTTFD_Actiavted":
                    if (result.Context != null && (!String.IsNullOrEmpty(result.Context.NameofEntity)))
                    {
                        Run entityRun1 = new Run(result.Context.NameofEntity + " : ");
                        inlines.Add(entityRun1);
                    }
                    // The template is split at its "{0}": the text before it goes before the
                    // symbol, and the text after it, skipping the three characters of "{0}", goes
                    // after it. For example, with "Value {0} set", i is 6, which gives "Value "
                    // and " set". When the template has no "{0}", i is -1 and only the symbol is
                    // emitted.
                    int i = Localization.Err_MTTFD_Actiavted.IndexOf("{0}");

                    if (i != -1)
                    {
                        String text = Localization.Err_MTTFD_Actiavted.Substring(0, i);
                        inlines.Add(new Run(text));
                    }

                    Run run8 = new Run("MTTF");
                    inlines.Add(run8);
                    Run run9 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
                    Binding binding3 = GetFontBindingForSubscript();
                    run9.SetBinding(Run.FontSizeProperty, binding3);
                    inlines.Add(run9);

                    if (i != -1)
                    {
                        String text = Localization.Err_MTTFD_Actiavted.Substring(i + 3);
                        inlines.Add(new Run(text));
                    }
                    break;
                // With a Context but no value, the message is handed to
                // SCTcommon.ParsePlaceholderString with "{0}" and "T10d", and the tokens are
                // rendered by the token overload. A null token list breaks out, so the method
                // returns an empty list.
                case "Err_Low_T10dTM":
                    if (result.Context != null && result.Context.ValueOfEntity == null)
                    {
                        IList<string> tokens = SCTcommon.ParsePlaceholderString(result.Message, "{0}", "T10d");
                        if (tokens == null) break;
                        return GetAllInlineElements(tokens);
                    }
                    // Past this line a value is always present. Unlike the MTTFd cases, the name
                    // prefix is added without checking that the name is non-empty.
                    if (result.Context == null || result.Context.ValueOfEntity == null) break;
                    if (result.Context != null)
                    {
                        Run entityRun1 = new Run(result.Context.NameofEntity + " : ");
                        inlines.Add(entityRun1);
                    }
                    int j = Localization.Err_Low_T10dTM.IndexOf("{0}");

                    if (j != -1)
                    {
                        String text = Localization.Err_Low_T10dTM.Substring(0, j);
                        inlines.Add(new Run(text));
                    }

                    Run t1 = new Run("T");
                    inlines.Add(t1);
                    Run t2 = new Run("10D") { BaselineAlignment = BaselineAlignment.Subscript };
                    Binding binding4 = GetFontBindingForSubscript();
                    t2.SetBinding(Run.FontSizeProperty, binding4);
                    inlines.Add(t2);

                    if (j != -1)
                    {
                        String text = Localization.Err_Low_T10dTM.Substring(j + 3);
                        inlines.Add(new Run(text));
                    }

                    // The rounded T10d string and the localized years unit are added only when the
                    // value is an Element; for any other value the message ends after the template
                    // text.
                    if (!(result.Context.ValueOfEntity is Element)) break;

                    Element element = (Element)result.Context.ValueOfEntity;
                    Run t3 = new Run(" ");
                    inlines.Add(t3);
                    // T10dstr goes through SCTcommon.Roundoff with 2 before display.
                    Run t4 = new Run(SCTcommon.Roundoff((element).T10dstr, 2));
                    inlines.Add(t4);
                    Run t5 = new Run(" ");
                    inlines.Add(t5);
                    Run t6 = new Run(Localization.Years);
                    inlines.Add(t6);
                    break;
                
                // Follows the same steps as Err_Low_T10dTM but uses the Err_Low_T10d template.
                case "Err_Low_T10d":
                    if (result.Context != null && result.Context.ValueOfEntity == null)
                    {
                        IList<string> demandTokens = SCTcommon.ParsePlaceholderString(result.Message, "{0}", "T10d");
                        if (demandTokens == null) break;
                        return GetAllInlineElements(demandTokens);
                    }
                    if (result.Context == null || result.Context.ValueOfEntity == null) break;
                    if (result.Context != null)
                    {
                        Run entityRun1 = new Run(result.Context.NameofEntity + " : ");
                        inlines.Add(entityRun1);
                    }
                    int j1 = Localization.Err_Low_T10d.IndexOf("{0}");

                    if (j1 != -1)
                    {
                        String text = Localization.Err_Low_T10d.Substring(0, j1);
                        inlines.Add(new Run(text));
                    }

                    Run t7 = new Run("T");
                    inlines.Add(t7);
                    Run t8 = new Run("10D") { BaselineAlignment = BaselineAlignment.Subscript };
                    Binding binding6 = GetFontBindingForSubscript();
                    t8.SetBinding(Run.FontSizeProperty, binding6);
                    inlines.Add(t8);

                    if (j1 != -1)
                    {
                        String text = Localization.Err_Low_T10d.Substring(j1 + 3);
                        inlines.Add(new Run(text));
                    }

                    if (!(result.Context.ValueOfEntity is Element)) break;

                    Element element1 = (Element)result.Context.ValueOfEntity;
                    Run t9 = new Run(" ");
                    inlines.Add(t9);
                    Run t10 = new Run(SCTcommon.Roundoff((element1).T10dstr, 2));
                    inlines.Add(t10);
                    Run t11 = new Run(" ");
                    inlines.Add(t11);
                    Run t12 = new Run(Localization.Years);
                    inlines.Add(t12);
                    break;

                default:
                    inlines.Add(new Run(result.Message));
                    break;
            }

            return inlines;
        }

        /// <summary>
        /// Each token gives runs in input order. The symbol names, in either letter case shown,
        /// become the main text plus a subscripted "D" or "10D", and any other token becomes one
        /// plain run. An empty list gives an empty result.
        /// </summary>
        internal static List<Inline> GetAllInlineElements(IList<string> texttokens)
        {
            List<Inline> inlines = new List<Inline>();

            foreach (string s in texttokens)
            {
                switch (s)
                {
                    case "MTTFd":
                    case "MTTFD":
                        Run run1 = new Run("MTTF");
                        inlines.Add(run1);
                        Run run2 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
                        Binding binding = GetFontBindingForSubscript();
                        run2.SetBinding(Run.FontSizeProperty, binding);
                        inlines.Add(run2);
                        break;
                    case "PFHd":
                    case "PFHD":
                        Run run3 = new Run("PFH");
                        inlines.Add(run3);
                        Run run4 = new Run("D") { BaselineAlignment = BaselineAlignment.Subscript };
                        Binding binding2 = GetFontBindingForSubscript();
                        run4.SetBinding(Run.FontSizeProperty, binding2);
                        inlines.Add(run4);
                        break;
                    case "T10D":
                    case "T10d":
                        Run run5 = new Run("T");
                        inlines.Add(run5);
                        Run run6 = new Run("10D") { BaselineAlignment = BaselineAlignment.Subscript };
                        Binding binding3 = GetFontBindingForSubscript();
                        run6.SetBinding(Run.FontSizeProperty, binding3);
                        inlines.Add(run6);
                        break;
                    default:
                        Run run7 = new Run(s);
                        inlines.Add(run7);
                        break;
                }


            }
            return inlines;
        }

        /// <summary>
        /// Creates a fresh binding on each call. It binds the run's font size to the FontSize of
        /// the nearest InlineTextBlock ancestor, so the subscript follows the size of the
        /// surrounding text.
        /// </summary>
        public static Binding GetFontBindingForSubscript()
        {
            Binding binding = new Binding();
            binding.RelativeSource = new RelativeSource();
            binding.RelativeSource.AncestorType = typeof(InlineTextBlock);
            binding.Path = new PropertyPath(TextBlock.FontSizeProperty);

            // A resource keyed "TermsFontConverter" is used when it is an IValueConverter; if the
            // key exists with some other value, a new TermsFontConverter is used instead. If the
            // key is absent, no converter is set and the subscript takes the ancestor's size
            // unchanged. Application.Current must not be null.
            if (Application.Current.Resources.Contains("TermsFontConverter"))
            {
                object obj = Application.Current.Resources["TermsFontConverter"];
                if (obj != null && obj is IValueConverter)
                {
                    binding.Converter = (IValueConverter)obj;
                }
                else
                {
                    binding.Converter = new TermsFontConverter();
                }
            }
            return binding;
        }
    }
}
