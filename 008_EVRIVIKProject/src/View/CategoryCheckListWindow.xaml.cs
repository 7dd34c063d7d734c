/*
 * Constructing it just loads the category checklist window's XAML-defined content.
 */
using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;
using EVRIVIK.Utilities;

namespace EVRIVIK.Project.View
{
    public partial class CategoryCheckListWindow
    {
        public CategoryCheckListWindow()
        {
            InitializeComponent();
        }
    }
}
