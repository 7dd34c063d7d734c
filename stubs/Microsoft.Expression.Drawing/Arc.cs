// Stand-in for Expression Blend's Microsoft.Expression.Drawing (not served): the Arc shape that
// Step2Window and Step4Window place. No code reads or sets its geometry, so it draws nothing.
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]

namespace Microsoft.Expression.Shapes
{
    public sealed class Arc : Shape
    {
        protected override Geometry DefiningGeometry
        {
            get { return Geometry.Empty; }
        }
    }
}
