using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    // Art placeholders: the icons are blank; the windows place them and set their Visibility.

    public class Icon_ArrowUp : UserControl
    {
    }

    public class Icon_ArrowDown : UserControl
    {
    }

    public class Icon_ArrowLeft : UserControl
    {
    }

    public class Icon_ArrowRight : UserControl
    {
    }

    public class Icon_DRAVEVIO_logo : UserControl
    {
    }

    public class Icon_Manufacturer : UserControl
    {
    }
}
