/*
 * Collects translatable strings from every type defined in loaded assemblies whose full name
 * contains "Eco", and saves them as one list at the end. Extract walks each type once: it takes
 * either the LocalizedAttribute path or the EcoAttribute path, then always runs the const-field,
 * chat-command and attribute-property passes. Chat command parameter names go into a separate list
 * and are merged only after all types are seen, so a parameter spelled like an existing command
 * extends that entry's comment. The language is switched to English for the run and restored
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Eco.Shared.Localization;
using Eco.Shared.Localization.ConstLocs;
using Eco.Shared.Networking;
using Eco.Shared.Utils;
using MoreLinq;

namespace Eco.Core
{
    public class LocalizationAssemblyParser
    {
        /// <summary>
        /// Attribute types whose non-empty string property values are exported by
        /// ExtractAttributeStrings; ContextCommentAttribute is listed so it can be found and used
        /// as comments, not exported itself.
        /// </summary>
        private static readonly List<Type> AttributesToExtract = new List<Type>
        {
            typeof(ValidationAttribute),
            typeof(DescriptionAttribute),
            typeof(ContextCommentAttribute),
            typeof(DisplayNameAttribute),
            typeof(CategoryAttribute),
        };
        /// <summary>
        /// Checked with IsAssignableFrom, so subclasses of these are dropped as well, even when
        /// they also derive from an extracted type.
        /// </summary>
        private static readonly List<Type> AttributesToIgnore = new List<Type>
        {
            typeof(NotLocalizedDisplayNameAttribute),
        };
        /// <summary>
        /// Stays null until Extract resolves it; ExtractChatCommandStrings reads it for every
        /// method, so that pass depends on Extract having run first.
        /// </summary>
        private static Type chatCommandAttrType = null;
        
        public static void Extract()
        {
            Console.WriteLine("Extracting Server Localization Assemblies");
            var locData = new List<StringLocalizedData>();
            // Resolved by assembly-qualified name; Type.GetType returns null when the type cannot
            // be found.
            chatCommandAttrType = Type.GetType("Eco.Gameplay.Systems.Messaging.Chat.Commands.ChatCommandAttribute, Eco.Gameplay");

            // The current language is kept so the finally block can restore it; generated names
            // such as enum display names and plurals are produced while English is active.
            var lastLang = Localizer.CurrentLanguage;
            Localizer.TrySetLanguage(SupportedLanguage.English);
            try
            {
                // Assemblies are chosen by a case-sensitive substring match on their full name.
                var types = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.FullName.Contains("Eco"))
                    .SelectMany(d => d.DefinedTypes)
                    .Where(d => d != null);

                // Parameter entries are held back here so they can be merged against the complete
                // set of command names after the loop.
                var cmdLocParams = new List<StringLocalizedData>();

                foreach (var type in types)
                {
                    // The LocalizedAttribute and EcoAttribute paths are exclusive per type; the
                    // three passes after them run for every type.
                    var localizedAttr = type.GetCustomAttribute<LocalizedAttribute>();
                    if (localizedAttr != null)
                        ExtractLocalizedAttrStrings(type, locData, localizedAttr);
                    else
                        ExtractEcoAttrStrings(type, locData);

                    ExtractConstLocStrings(type, locData);
                    ExtractChatCommandStrings(type, locData, cmdLocParams);
                    ExtractAttributeStrings(type, locData);
                }

                foreach (var cmdParamLoc in cmdLocParams)
                {
                    // Only entries flagged as Command are matched; for example, a parameter "give"
                    // meeting the command entry "give" turns its comment into "Chat
                    // command/Parameter for chat command /x".
                    var originalCmdParam = locData.FirstOrDefault(d => d.Command && d.String == cmdParamLoc.String);
                    if (originalCmdParam != null)
                        originalCmdParam.Comment = string.Join("/", originalCmdParam.Comment, cmdParamLoc.Comment);
                    else
                        locData.AddUnique(cmdParamLoc);
                }
            }
            catch (Exception e)
            {
                // The caught exception's ToString, which includes its stack trace, is embedded in
                // the new message.
                throw new Exception($"Failed StringLoc extraction process: {e}");
            }
            finally
            {
                // Because this runs in finally, whatever was gathered before a failure is still
                // saved, and the language is restored either way.
                AssemblyLocalizedData.Save(locData);
                Log.WriteLine(Localizer.NotLocalizedStr("Assembly localization extraction was finished..."));
                Localizer.TrySetLanguage(lastLang);
            }
        }

        /// <summary>
        /// Only types carrying ConstLocalizationAttribute (looked up with inheritance) contribute;
        /// DeclaredOnly limits the pass to constants declared on the type itself.
        /// </summary>
        private static void ExtractConstLocStrings(TypeInfo type, List<StringLocalizedData> locData)
        {
            if (!type.TryGetAttribute<ConstLocalizationAttribute>(true, out var constLocAttr))
                return;

            // IsLiteral together with !IsInitOnly selects const fields and excludes static
            // readonly ones.
            var fieldsToExtract = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.FlattenHierarchy)
                                      .Where(fi => fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(string));
            foreach (var fi in fieldsToExtract)
            {
                // GetRawConstantValue reads the compile-time value without needing an instance;
                // null or empty constants are skipped.
                var val = (string)fi.GetRawConstantValue();
                if (string.IsNullOrEmpty(val)) continue;
                var ctxComment = fi.GetCustomAttribute<AutoContextCommentAttribute>();
                locData.Add(new StringLocalizedData()
                {
                    String = constLocAttr.RemoveCamelCase ? val.RemoveCamelCase() : val,
                    Source = type.FullName, 
                    Comment = ctxComment?.Comment ?? string.Empty,
                    AutoLoc = false,
                });
            }
        }
        /// <summary>
        /// Groups attributes by the first item of each DeepAttributes pair so
        /// ContextCommentAttribute entries can annotate the other attributes in the same group.
        /// Attributes from namespaces containing "Windows" are dropped. A context comment applies
        /// to an attribute when its AttributeType equals that attribute's runtime type, and its
        /// Comments are matched to string properties by position: the second non-empty string gets
        /// Comments index 1.
        /// </summary>
        private static void ExtractAttributeStrings(Type type, List<StringLocalizedData> locData)
        {
            var compAtrs = AttributesToExtract.SelectMany(at => type.DeepAttributes(at)).Where(d => d.Item2 != null)
                .Where(a => !a.Item2.GetType().Namespace.Contains("Windows"))
                .Where(a => !AttributesToIgnore.Any(t => t.IsAssignableFrom(a.Item2.GetType())))
                .ToArray();
            
            var attributeGroups = compAtrs.GroupBy(d => d.Item1)
                                          .Select(g => g.Select(d => d.Item2).ToArray())
                                          .ToList();

            foreach (var c in attributeGroups)
            {
                var contextComments = c.OfType<ContextCommentAttribute>().ToArray();

                foreach (var item in c)
                {
                    // Context comments only supply comments; without this skip their own string
                    // properties would be exported as strings.
                    if (contextComments.Any(c => c == item))
                        continue;

                    // Every public string-typed property with a non-empty value becomes its own
                    // entry, in the order GetProperties returns them.
                    var strings = item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)).Select(p => p?.GetValue(item)?.ToString() ?? "")
                        .Where(s => !string.IsNullOrEmpty(s)).ToArray();

                    var contextComment = contextComments.FirstOrDefault(a => a.AttributeType == item.GetType());

                    for (var i = 0; i < strings.Length; i++)
                    {
                        // When the lookup yields null, or no matching context comment exists, the
                        // entry gets an empty comment.
                        var comment = (contextComment?.Comments.IndexOrDefault(i)) ?? string.Empty;

                        locData.Add(new StringLocalizedData()
                        {
                            String = strings[i],
                            Source = type.FullName,
                            Comment = comment ?? string.Empty,
                            AutoLoc = false,
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Handles types marked LocalizedAttribute. The type's display name is skipped for abstract
        /// types; a CustomDisplayName is used as written with AutoLoc false, otherwise the name
        /// without its generic part is split by RemoveCamelCase and marked AutoLoc. Property names
        /// are taken only for classes, from public instance properties declared on the type; value
        /// types that are not enums get no property entries.
        /// </summary>
        private static void ExtractLocalizedAttrStrings(Type type, List<StringLocalizedData> locData, LocalizedAttribute localizedAttr)
        {
            if (localizedAttr.LocalizeDisplayName && !type.IsAbstract)
            {
                var loc = string.IsNullOrEmpty(localizedAttr.CustomDisplayName) ? type.NameNoGeneric().RemoveCamelCase() : localizedAttr.CustomDisplayName;
                locData.Add(new StringLocalizedData()
                {
                    String = loc, 
                    Source = type.FullName,
                    AutoLoc = string.IsNullOrEmpty(localizedAttr.CustomDisplayName)
                });
            }

            if (localizedAttr.LocalizePropertiesName)
            {
                if (type.IsClass)
                {
                    var propertiesToExtract = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    foreach (var pi in propertiesToExtract)
                    {
                        var locName = pi.GetCustomAttribute<LocDisplayNameAttribute>();
                        // A LocDisplayNameAttribute overrides the generated name and switches
                        // AutoLoc off for that entry.
                        string displayName = locName != null ? locName.Name : pi.Name.RemoveCamelCase();
                        var ctxComment = pi.GetCustomAttribute<AutoContextCommentAttribute>();
                        locData.Add(new StringLocalizedData()
                        {
                            String = displayName,
                            Source = type.FullName,
                            Comment = ctxComment?.Comment ?? string.Empty,
                            AutoLoc = locName == null
                        });
                    }
                }
                else if (type.IsEnum)
                {
                    // Enum-level context comment, used for any value whose own member has no
                    // AutoContextCommentAttribute.
                    var typeCtx = type.GetCustomAttribute<AutoContextCommentAttribute>()?.Comment ?? string.Empty;
                    foreach (Enum enumVal in Enum.GetValues(type))
                    {
                        // NotTranslated keeps the English source form, which is what this export
                        // needs.
                        var locName = enumVal.GetLocDisplayName(false).NotTranslated;
                        var enumCtx = type.GetMember(enumVal.ToString()).FirstOrDefault()?.GetCustomAttribute<AutoContextCommentAttribute>()?.Comment ?? typeCtx;
                        locData.Add(new StringLocalizedData()
                        {
                            String = locName, 
                            Source = type.FullName,
                            Comment = enumCtx,
                            AutoLoc = true
                        });
                        // A count of 5 is passed to obtain a plural form alongside the singular
                        // entry for the same value.
                        if (localizedAttr.ExtractPlurals)
                            locData.Add(new StringLocalizedData()
                            {
                                String = Localizer.Plural(locName, 5).NotTranslated,
                                Source = type.FullName,
                                Comment = enumCtx,
                                AutoLoc = true
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Handles types without LocalizedAttribute. Candidates are all declared properties of any
        /// visibility, static or instance, plus the type itself when it is a concrete class or an
        /// enum; only members carrying EcoAttribute yield entries.
        /// </summary>
        private static void ExtractEcoAttrStrings(Type type, List<StringLocalizedData> locData)
        {
            var locDatas = type.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(x => (MemberInfo)x).ToList();
            if ((type.IsClass && !type.IsAbstract) || type.IsEnum)
                locDatas.Add(type);
            foreach (var member in locDatas)
            {
                var ecoProperty = member.GetCustomAttribute<EcoAttribute>();
                if (ecoProperty != null)
                {
                    var members = new List<MemberInfo> { member };
                    // Enum values are public static fields, so this adds one entry per value; the
                    // instance field backing an enum value is excluded.
                    if (member is Type memberType && memberType.IsEnum)
                        members.AddRange(memberType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static));

                    foreach (var fields in members)
                    {
                        var locName = fields.GetCustomAttribute<LocDisplayNameAttribute>();
                        // A LocDisplayNameAttribute name is used as is; otherwise the member name
                        // is split by RemoveCamelCase and the entry is marked AutoLoc.
                        var loc = locName != null ? locName.Name : fields.NameNoGeneric().RemoveCamelCase();
                        var ctxComment = fields.GetCustomAttribute<AutoContextCommentAttribute>();
                        
                        locData.Add(new StringLocalizedData()
                        {
                            String = loc, Source = type.FullName,
                            Comment = ctxComment?.Comment ?? string.Empty,
                            AutoLoc = locName == null
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Exports names, shortcuts, help text and parameter names of methods carrying the chat
        /// command attribute whose Level, read by reflection, is below 3. A repeated command name
        /// keeps one entry and its comment becomes "Name for multiple chat commands". Parameters go
        /// to the separate list given by Extract.
        /// </summary>
        private static void ExtractChatCommandStrings(Type type, List<StringLocalizedData> locData, List<StringLocalizedData> locCmdParamData)
        {
            var methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);

            foreach (var method in methods)
            {
                Attribute cmdAtt = null;
                cmdAtt = method.GetCustomAttribute(chatCommandAttrType);
                if (cmdAtt != null)
                {
                    var level = (int)chatCommandAttrType.GetProperty("Level").GetValue(cmdAtt);
                    if (level < 3)
                    {
                        var cmd = method.Name.ToLower();
                        var helpText = cmdAtt.GetStringPropertyByName("HelpText");
                        var shortcut = cmdAtt.GetStringPropertyByName("ShortCut")?.ToLower();
                        var source = type.FullName + "." + method.Name;

                        // Only Command entries are compared, so an ordinary string equal to the
                        // command name does not block its entry.
                        var originalCmd = locData.FirstOrDefault(d => d.Command && d.String == cmd);
                        if (originalCmd != null)
                            originalCmd.Comment = "Name for multiple chat commands";
                        else
                            locData.AddUnique(new StringLocalizedData()
                                {String = cmd, Source = source, Comment = "Chat command", AutoLoc = true, Command = true});

                        // A shortcut identical to the lowercased command name would repeat the
                        // command entry, so it is skipped.
                        if (!string.IsNullOrEmpty(shortcut) && shortcut != cmd)
                            locData.AddUnique(new StringLocalizedData()
                            {
                                String = shortcut, Source = source, Comment = "Chat command shortcut", AutoLoc = true,
                                Command = true
                            });

                        if (!string.IsNullOrEmpty(helpText))
                            locData.AddUnique(new StringLocalizedData()
                            {
                                String = helpText, Source = source, Comment = $"Help text for chat command /{cmd}",
                                AutoLoc = true, Command = true
                            });

                        var parameters = method.GetParameters();
                        foreach (ParameterInfo parameterInfo in parameters)
                        {
                            // Matching relies on the comment text, so only parameter entries
                            // created here can match; two commands both taking "player" leave one
                            // entry commented "Parameter for multiple chat commands".
                            var original = locCmdParamData.FirstOrDefault(s =>
                                s.String == parameterInfo.Name && (s.Comment.Contains("Parameter for chat command") ||
                                                                   s.Comment.Contains(
                                                                       "Parameter for multiple chat commands")));
                            if (original != null)
                                original.Comment = $"Parameter for multiple chat commands";
                            else
                                locCmdParamData.AddUnique(new StringLocalizedData
                                    {String = parameterInfo.Name, Source = source, Comment = $"Parameter for chat command /{cmd}", AutoLoc = true, Command = true});
                        }
                    }
                }
            }
        }
    }
}
