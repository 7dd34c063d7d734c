/*
 * XAML markup extension that turns a resource key into a one-way binding on the TranslateResValue
 * property of a new LocalizeResource. That source raises PropertyChanged when the language
 * changes, so the bound property refreshes on its own. A binding can only be applied to a
 * dependency object, so for any other target the extension returns itself instead.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;

namespace EVRIVIK.Utilities
{
    public class CustomMarkupExtension : MarkupExtension
    {
        private string resourceKey;

        /// <summary>
        /// resKey is the key given to the extension in XAML and is passed to each LocalizeResource
        /// it creates.
        /// </summary>
        public CustomMarkupExtension(string resKey)
        {
            resourceKey = resKey;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each call builds a new LocalizeResource, and each one registers itself as a
            // language-change listener in its constructor.
            Binding customBinding = new Binding("TranslateResValue")
            {
                Source = new LocalizeResource(resourceKey),
            };
            customBinding.Mode = BindingMode.OneWay;

            IProvideValueTarget target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            if (typeof(DependencyObject).IsInstanceOfType(target.TargetObject))
            {
                return customBinding.ProvideValue(serviceProvider);
            }
            else
            {
                return this;
            }
        }
    }
}
