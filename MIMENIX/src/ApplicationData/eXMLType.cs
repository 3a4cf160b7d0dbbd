/*
 * Kinds of XML store; NOTINITIALIZED is 0, so an unset eXMLType reads as not initialized.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("2BF13952-4DFA-4DB5-B70D-E5401E6BD856")]
    public enum eXMLType
    {
        NOTINITIALIZED = 0,
        CONFIGURATION,
        GENERALXML,
        ARBITRARYPATHXML
    }
}
