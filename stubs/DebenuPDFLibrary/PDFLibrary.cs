// Stand-in for the licensed native PDF library that Pdf2Jpg loads. No registry serves it, so this
// plain replacement holds only the members Pdf2Jpg calls. Its licence check stays in force: no key
// unlocks it, so Pdf2Jpg stops at that check and nothing is rendered.
namespace DebenuPDFLibraryDLL1112
{
    public class PDFLibrary
    {
        public PDFLibrary(string dllFileName)
        {
        }

        public bool LibraryLoaded()
        {
            return true;
        }

        public int UnlockKey(string licenseKey)
        {
            return 0;
        }

        public int Unlocked()
        {
            return 0;
        }

        public int LoadFromFile(string fileName, string password)
        {
            return 0;
        }

        public int SetJPEGQuality(int quality)
        {
            return 0;
        }

        public int RenderPageToFile(int dpi, int page, int options, string fileName)
        {
            return 0;
        }

        public int SelectedDocument()
        {
            return 0;
        }

        public int RemoveDocument(int documentId)
        {
            return 0;
        }

        public int ReleaseLibrary()
        {
            return 0;
        }
    }
}
