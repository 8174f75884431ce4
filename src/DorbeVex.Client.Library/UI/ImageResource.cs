using System.Drawing;

namespace DorbeVex.Client.Library.UI
{
    public static class ImageResource
    {
        /// <summary>
        /// The application's icon: a blank placeholder for the missing art
        /// </summary>
        public static Icon ApplicationIcon
        {
            get { return new Icon(typeof(ImageResource).Assembly.GetManifestResourceStream("ApplicationIcon.ico")); }
        }
    }
}
