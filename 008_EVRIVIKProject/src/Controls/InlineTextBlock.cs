/*
 * A TextBlock whose Items property takes a list of Inline elements; each time a new list is
 * assigned, the block's inline content is replaced by that list's items, in order, while a null
 * list leaves the old content in place.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EVRIVIK.Project.Controls
{
    public class InlineTextBlock : TextBlock
    {
        public static DependencyProperty TextElementsProperty;
        static InlineTextBlock()
        {
            // Registered under the name Items to match the wrapper property; the callback runs
            // only when the value changes, so later adding to the same list object does not update
            // the text.
            TextElementsProperty = DependencyProperty.Register("Items", typeof(List<Inline>), typeof(InlineTextBlock),
            new PropertyMetadata(null, OnTextChanged));
        }
        public static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is InlineTextBlock)
            {
                InlineTextBlock txBlock = sender as InlineTextBlock;
                List<Inline> texts = args.NewValue as List<Inline>;
                if (txBlock != null && texts != null)
                {
                    txBlock.Inlines.Clear();
                    texts.ForEach(item => txBlock.Inlines.Add(item));

                }
            }

        }
        public List<Inline> Items
        {
            get
            {
                return (List<Inline>)GetValue(TextElementsProperty);
            }
            set
            {
                SetValue(TextElementsProperty, value);
            }
        }
    }
}
