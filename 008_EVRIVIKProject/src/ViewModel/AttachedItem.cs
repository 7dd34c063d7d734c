namespace EVRIVIK.Project.ViewModel
{
    using System.IO;
    using Model;

    /// <summary>
    /// Item describing an attached file of an object and the icon for its file type.
    /// </summary>
    public class AttachedItem
    {
        private string objName=string.Empty;
        private string flName=string.Empty;

        private string iconPath=string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachedItem"/> class.
        /// </summary>
        /// <param name="obname">Name of the obname.</param>
        /// <param name="flename">The flename.</param>
        public AttachedItem(string obname, string flename)
        {
            if (!string.IsNullOrEmpty(obname))
            {
                this.objName = obname;
            }

            if (!string.IsNullOrEmpty(flename))
            {
                this.flName = flename;
                this.SetIconPath();
            }
        }

        /// <summary>
        /// Gets the object name
        /// </summary>
        public string objectname
        {
            get { return this.objName; }
        }

        /// <summary>
        /// Gets the file name
        /// </summary>
        public string filename
        {
            get { return this.flName; }
        }

        /// <summary>
        /// Gets Icon
        /// </summary>
        public string icon
        {
            get { return this.iconPath; }
        }


        #region Methods

        /// <summary>
        /// Sets the Icon path.
        /// </summary>
        private void SetIconPath()
        {
            switch (Path.GetExtension(this.filename))
            {
                case ".doc":
                case ".docx":
                    this.iconPath = @"...\Icons\Word.ico";
                    break;
                case ".xls":
                case ".xlsx":
                case ".xlsm":
                    this.iconPath = @"...\Icons\Excel.ico";
                    break;
                case ".pdf":
                    this.iconPath = @"...\Icons\Pdf.ico";
                    break;
                case ".txt":
                    this.iconPath = @"...\Icons\Txt.ico";
                    break;
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".png":
                case ".gif":
                case ".tiff":
                    this.iconPath = @"...\Icons\Image.ico";
                    break;
                case ".ppt":
                case ".pptx":
                case ".ppsm":
                    this.iconPath = @"...\Icons\Ppt.ico";
                    break;
                case ".xml":
                    this.iconPath = @"...\Icons\Xml.ico";
                    break;
                default:
                    this.iconPath = @"...\Icons\Unknown.ico";
                    break;
            }
        }
   
        #endregion
    }
}
