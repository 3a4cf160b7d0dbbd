/*
 * Holds an XML configuration tree and merges data from other XML trees into it in place.
 * MergeSnippets takes each snippet's "modul" entries and places them into sections and groups
 * matched by name, either appending a completed copy or updating modules already there. Entries
 * flagged as favorites are also copied into the Favorites section, and the flag is cleared and
 * saved in the snippet. The other Merge and Replace methods join a second tree to Document by name
 * and copy over visibility flags, choice-list selections, the Favorites group tree or the settings
 * block. Every public method changes Document itself and returns it, so calls can be chained and
 * each one sees the changes made by earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO.Compression;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace MIMENIX.Applications.Navigator
{
    public class Configuration
    {
        /// <summary>
        /// Keeps a reference to the given element, not a copy, so every merge below also changes
        /// the caller's tree.
        /// </summary>
        public Configuration(XElement p_oBase)
        {
            Document = p_oBase;
        }

        public XElement Document { get; private set; }

        /// <summary>
        /// Any failure, such as no settings element, no version child or text that cannot be
        /// parsed, yields new Version(), which is 0.0.
        /// </summary>
        public Version Version
        {
            get 
            {
                try
                {
                    return new Version(Document.Descendants("settings").First().Element("version").Value);
                }
                catch
                {
                    return new Version();
                }
            }
        }

        /// <summary>
        /// A null or whitespace name matches every descendant with the element name. MergeSnippets
        /// relies on this, so an entry without a group attribute goes into all groups of its
        /// section. Otherwise the name must match exactly, with case counted.
        /// </summary>
        private static IEnumerable<XElement> GetElementsByName(XElement p_oElement, XName p_strElement, String p_strName)
        { 
            if(String.IsNullOrWhiteSpace(p_strName))
                return p_oElement.Descendants(p_strElement);

            return from element in p_oElement.Descendants(p_strElement)
                   let name = element.Element("name")
                   where (name != null && name.Value == p_strName)
                   select element;
        }

        /// <summary>
        /// Guid.Empty matches nothing, so a module without a usable guid can only be found through
        /// its name in GetModuleEntries.
        /// </summary>
        private static IEnumerable<XElement> GetElementsByGuid(XElement p_oElement, XName p_strElement, Guid p_oGuid)
        {
            Guid guid;
            if (p_oGuid == Guid.Empty)
                return Enumerable.Empty<XElement>();

            return from element in p_oElement.Descendants(p_strElement)
                   let g = element.Element("guid")
                   where (g != null && Guid.TryParse(g.Value, out guid) && guid == p_oGuid)
                   select element;
        }

        /// <summary>
        /// XElement uses reference equality, so Union lists a module that matches both by guid and
        /// by name only once.
        /// </summary>
        private static IEnumerable<XElement> GetModuleEntries(XElement p_oElement, Guid p_oGuid, String p_strName)
        {
            var l_aGuidMatches = GetElementsByGuid(p_oElement, "modul", p_oGuid);
            var l_aNameMatches = GetElementsByName(p_oElement, "modul", p_strName);

            return l_aGuidMatches.Union(l_aNameMatches);
        }

        /// <summary>
        /// Only the child elements of the completed module are copied into a new "modul". The
        /// snippet's section, group and favorite attributes are therefore not carried into the
        /// configuration.
        /// </summary>
        private static void AddModuleEntry(XElement p_oParent, XElement p_oModule)
        {
            ConfigurationModule module = new ConfigurationModule(p_oModule);
            module.Complete();
            p_oParent.Add(new XElement("modul", module.Module.Elements()));
        }

        /// <summary>
        /// Every snippet entry is processed, even if an earlier entry found no section. Example: an
        /// entry with section="Tools", no group attribute and name "Calc" goes into every group of
        /// every section named "Tools". In each group it is added if neither its guid nor its name
        /// is found, and otherwise every match is updated.
        /// </summary>
        public XElement MergeSnippets(IEnumerable<Snippet> p_oSnippets)
        {
            foreach (Snippet snippet in p_oSnippets)
            {
                foreach (XElement entry in snippet.Xml.Descendants("modul"))
                {
                    #region add to favourites
                    // This check runs before the section check, so an entry without a section can
                    // still become a favorite. Setting the flag to "0" and saving the snippet
                    // keeps the next merge from adding it again.
                    XAttribute favorite = entry.Attribute("favorite");
                    if(favorite != null && favorite.Value == "1")
                    {
                        AddToFavorites(new ConfigurationModule(entry));
                        favorite.Value = "0";
                        snippet.Save();
                    }
                    #endregion

                    #region merge snippets into configuration
                    XAttribute attrSection = entry.Attribute("section");
                    if (attrSection != null)
                    {
                        String strSection = attrSection.Value;

                        String strGroup;
                        XAttribute attrGroup = entry.Attribute("group");
                        if (attrGroup != null)
                            strGroup = attrGroup.Value;
                        else
                            strGroup = String.Empty;

                        XElement nameElement = entry.Element("name");
                        if (nameElement != null)
                        {
                            String strModuleName = nameElement.Value;

                            // If the guid element is missing or cannot be parsed, guid stays
                            // Guid.Empty, and only name matching is used.
                            XElement guidElement = entry.Element("guid");
                            Guid guid = Guid.Empty;
                            if (guidElement != null)
                                Guid.TryParse(guidElement.Value, out guid);

                            IEnumerable<XElement> sections = GetElementsByName(Document, "section", strSection);

                            // Skips only this entry; the loop goes on with the snippet's next
                            // "modul".
                            if (!sections.Any())  // no section with specified name
                                continue;

                            foreach (XElement section in sections)
                            {
                                IEnumerable<XElement> groups = GetElementsByName(section, "group", strGroup);

                                // Goes on to the next section with the same name.
                                if (!groups.Any())  // no groups with specified name in section
                                    continue;

                                foreach (XElement group in groups)
                                {
                                    IEnumerable<XElement> moduleEntries = GetModuleEntries(group, guid, strModuleName);
                                    if (!moduleEntries.Any())
                                    {
                                        AddModuleEntry(group, entry);
                                    }
                                    else
                                    {
                                        // Each match is updated, so duplicate modules in one group
                                        // all receive the snippet's data.
                                        foreach (XElement m in moduleEntries)
                                            new ConfigurationModule(m).Update(entry);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            return Document;
        }

        private void AddToFavorites(ConfigurationModule p_oModule)
        {
            // When the configuration has no "Favorites" section or no leaf group in it, the entry
            // is not added.
            XElement e = GetElementsByName(Document, "section", "Favorites").FirstOrDefault();
            // Without a Favorites section nothing is added.
            if (e == null)
                return;
            // The target is the first group inside Favorites that has no nested groups, which is
            // the first leaf in document order.
            XElement g = e.Descendants("group").Where(x => !x.Descendants("group").Any()).FirstOrDefault();
            if (g == null)
                return;

            XElement l_oProgram = p_oModule.Module.Element("program");
            XElement l_oParam = p_oModule.Module.Element("param");

            // Program and param together identify a module when there is no guid, so a module
            // without either one is not added.
            if (l_oProgram == null || l_oParam == null)
                return;

            XElement guidElement = p_oModule.Module.Element("guid");
            Guid l_oGuid = Guid.Empty;
            bool l_bHasGuid = guidElement != null && Guid.TryParse(guidElement.Value, out l_oGuid);

            // Existing favorites are looked up by guid first. If there is no guid or no guid
            // match, they are looked up by an equal program and param pair.
            IEnumerable<XElement> matches = null;
            if (l_bHasGuid)
                matches = GetElementsByGuid(e, "modul", l_oGuid);

            if (matches == null || !matches.Any())
                matches = from m in e.Descendants("modul")
                          let prg = m.Element("program")
                          let prm = m.Element("param")
                          where (prg != null && prm != null && prg.Value == l_oProgram.Value && prm.Value == l_oParam.Value)
                          select m;
           

            // A missing description or icon is taken from the first module anywhere in Document
            // with the same guid, or with the same program and param. That search also covers the
            // Favorites section. The found element still has a parent, so Add inserts a copy of
            // it.
            if (p_oModule.Module.Element("description") == null || p_oModule.Module.Element("icon") == null)
            {
                XElement source;
                if (l_bHasGuid)
                    source = GetElementsByGuid(Document, "modul", l_oGuid).FirstOrDefault();
                else
                    source = (from m in Document.Descendants("modul")
                              let prg = m.Element("program")
                              let prm = m.Element("param")
                              where (prg != null && prm != null && prg.Value == l_oProgram.Value && prm.Value == l_oParam.Value)
                              select m).FirstOrDefault();

                if (source != null)
                {
                    if (p_oModule.Module.Element("description") == null && source.Element("description") != null)
                        p_oModule.Module.Add(source.Element("description"));

                    if (p_oModule.Module.Element("icon") == null && source.Element("icon") != null)
                        p_oModule.Module.Add(source.Element("icon"));
                }
            }

            p_oModule.Complete();

            // matches is a lazy query and is evaluated here, after Complete.
            if (!matches.Any())
                g.Add(p_oModule.Module);
            else
            {
                // ToList takes a snapshot first, because ReplaceWith changes the tree that the
                // query is reading.
                foreach (XElement match in matches.ToList())
                    match.ReplaceWith(p_oModule.Module);
            }
        }

        /// <summary>
        /// Only the first "group" child of the Favorites section is replaced.
        /// </summary>
        public XElement ReplaceFavorites(XElement p_oSource)
        {
            XElement source;
            try
            {
                // If p_oSource has no Favorites section, FirstOrDefault returns null. The
                // NullReferenceException is caught, and Document is returned unchanged. If the
                // section exists but has no group, source is null. The old group is then still
                // removed, and Add(null) adds nothing, which leaves Favorites empty.
                source = p_oSource.Descendants("section").Where(e =>
                {
                    XElement n = e.Element("name");
                    return (n != null && n.Value == "Favorites");
                }).FirstOrDefault().Element("group");
            }
            catch { return Document; }

            XElement target = Document.Descendants("section").Where(e =>
            {
                XElement n = e.Element("name");
                return (n != null && n.Value == "Favorites");
            }).FirstOrDefault();

            if (target == null)
                return Document;

            XElement oldRoot = target.Element("group");

            if (oldRoot != null)
                oldRoot.Remove();

            // source still belongs to p_oSource, so LINQ to XML adds a copy and p_oSource is not
            // changed.
            target.Add(source);

            return Document;
        }

        public XElement MergeModuleVisibilities(XElement p_oSource)
        {
            // Only leaf groups, meaning groups without nested groups, that have a name take part
            // in the join on both sides.
            var sources = from e in p_oSource.Descendants("group")
                          let n = e.Element("name")
                          where (!e.Descendants("group").Any() && n != null)
                          select new
                          {
                              Name = n.Value,
                              Moduls = e.Elements("modul")
                          };

            var targets = from e in Document.Descendants("group")
                          let n = e.Element("name")
                          where (!e.Descendants("group").Any() && n != null)
                          select new
                          {
                              Name = n.Value,
                              Moduls = e.Elements("modul")
                          };

            
            // If a name appears in several leaf groups, Join gives one pair for each combination.
            // Target groups are then written once per pair, and the last source group processed
            // wins.
            foreach (var group in sources.Join(targets, s => s.Name, t => t.Name, (s, t) => new { Source = s.Moduls, Target = t.Moduls }))
            {
                foreach (XElement m in group.Target)
                {
                    // A missing name or visible element on either side, or no source module with
                    // that name, throws. The catch skips just that target module and leaves its
                    // visibility as it is.
                    try
                    {
                        String strName = m.Element("name").Value;
                        XElement source = group.Source.First(x => x.Element("name").Value == strName);
                        m.Element("visible").Value = source.Element("visible").Value;
                    }
                    catch { }
                }
            }

            return Document;
        }

        public XElement MergeGroupVisibilities(XElement p_oSource)
        {
            // Unlike module visibilities, groups at any depth take part here, as long as they have
            // both a name and a visible element.
            var sources = from e in p_oSource.Descendants("group")
                          let n = e.Element("name")
                          let v = e.Element("visible")
                          where (n != null && v != null)
                          select new
                          {
                              Name = n.Value,
                              Visible = v
                          };

            var targets = from e in Document.Descendants("group")
                          let n = e.Element("name")
                          let v = e.Element("visible")
                          where (n != null && v != null)
                          select new
                          {
                              Name = n.Value,
                              Visible = v
                          };

            // With duplicate source names, each one is written in turn, and the last source group
            // in document order wins.
            foreach (var g in sources.Join(targets, s => s.Name, t => t.Name, (s, t) => new { Source = s.Visible, Target = t.Visible }))
                g.Target.Value = g.Source.Value;

            return Document;
        }

        public XElement MergeGroupSelectedChoice(XElement p_oSource)
        {
            // Only groups of type "ChoiceList" that already have a selected attribute are joined.
            // A target without the attribute is not given one.
            var sources = from e in p_oSource.Descendants("group")
                          let n = e.Element("name")
                          let t = e.Attribute("type")
                          let d = e.Attribute("selected")
                          where (n != null && t != null && t.Value == "ChoiceList" && d != null)
                          select new
                          {
                              Name = n.Value,
                              Selected = d
                          };

            var targets = from e in Document.Descendants("group")
                          let n = e.Element("name")
                          let t = e.Attribute("type")
                          let d = e.Attribute("selected")
                          where (n != null && t != null && t.Value == "ChoiceList" && d != null)
                          select new
                          {
                              Name = n.Value,
                              Selected = d
                          };

            foreach (var a in sources.Join(targets, s => s.Name, t => t.Name, (s, t) => new { Source = s.Selected, Target = t.Selected }))
                a.Target.Value = a.Source.Value;

            return Document;
        }

        public XElement ReplaceSettings(XElement p_oSource)
        {
            // Without a settings element in p_oSource, nothing changes.
            XElement settings = p_oSource.Descendants("settings").FirstOrDefault();

            if (settings == null)
                return Document;

            XElement oldSettings = Document.Descendants("settings").FirstOrDefault();

            // If Document has no settings yet, they are added to the root-named element. Single
            // throws if there is not exactly one such element. The settings still belong to
            // p_oSource, so a copy is inserted in both cases.
            if (oldSettings == null)
                Document.DescendantsAndSelf("mephysto-navigator").Single().Add(settings);
            else
                oldSettings.ReplaceWith(settings);

            return Document;
        }
    }
}
