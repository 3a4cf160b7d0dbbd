/*
 * Selects the section ELLETRAConfiguration.Initialize works on; SECTION_NONE is 0, the value of an
 * unset field.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("0F352A88-7486-4191-9BFF-887C26EB437D")]
    public enum eConfigurationSection
    {
        SECTION_NONE = 0,
        SECTION_MIMENIX = 1,
        SECTION_BUNDLE = 2,
        SECTION_APPLICATION = 3
    }
}
