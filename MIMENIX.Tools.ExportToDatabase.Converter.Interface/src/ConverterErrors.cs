/*
 * Defines integer error codes; only one, valued 1, is declared.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    public class ConverterErrors
    {
        public const int MIMENIX_EXPORTTODB_ERR_WRONG_SOURCE = 1;
    }
}
