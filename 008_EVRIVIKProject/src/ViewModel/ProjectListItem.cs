/*
 * Plain data pairing a file name with its file path.
 */
namespace EVRIVIK.Project.ViewModel
{
    public class ProjectListItem
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }
    }
} 
