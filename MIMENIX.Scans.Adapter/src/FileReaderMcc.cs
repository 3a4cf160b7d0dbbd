
/*
 * Loads scans from the named file and adapts them.
 */
namespace MIMENIX.Scans.Adapter
{
    public class FileReaderMcc : ScansAdapter
    {
        public FileReaderMcc(string p_strFileName)
            :base(ScansHelper.LoadScans(p_strFileName))
        {
        }
    }
}
