/*
 * Maps the running language to one of six codes that serve as Resources folder names. GetLanguage
 * starts from Unity's system language, using E for anything it does not list, then passes the
 * result to a platform hook. Only the X64 hook changes the value, by asking the Steam API for the
 * game language. GetDirectory turns the code into a folder such as "J/", which FilePath tries
 * before the shared "All/" folder.
 */
using UnityEngine;

public class Language {
    public enum eLanguages {
        J,
        E,
        F,
        I,
        G,
        S,
    };

    public static string GetDirectory(){
        eLanguages l = GetLanguage();
        return l.ToString() + "/";
    }
    public static string GetAllDirectory(){
        return "All/";
    }
    /// <summary>
    /// With isSystem the check skips the platform override and reads Unity's system language
    /// directly, so on X64 the two answers can differ.
    /// </summary>
    public static bool IsJ(bool isSystem = false){
        if (isSystem){
            return (Application.systemLanguage == SystemLanguage.Japanese);
        }
        return (Language.GetLanguage() == eLanguages.J);
    }

    public static eLanguages GetLanguage(){
        eLanguages r = eLanguages.E;
        switch (Application.systemLanguage){
            case SystemLanguage.Japanese:
                r = eLanguages.J;
                break;
            case SystemLanguage.English:
                r = eLanguages.E;
                break;
            case SystemLanguage.French:
                r = eLanguages.F;
                break;
            case SystemLanguage.Italian:
                r = eLanguages.I;
                break;
            case SystemLanguage.German:
                r = eLanguages.G;
                break;
            case SystemLanguage.Spanish:
                r = eLanguages.S;
                break;
        }
        r = GetLanguagePlatform(r);
        return r;
    }

    private static eLanguages GetLanguagePlatform(eLanguages lang) {
        // At most one hook applies, tested in this order; on any other platform the
        // system-language result stands.
        if (Platform.IsPS4()) {
            lang = GetLanguagePS4(lang);
        }
        else if (Platform.IsX64()) {
            lang = GetLanguageX64(lang);
        }
        else if (Platform.IsXB1()){
            lang = GetLanguageXB1(lang);
        }
        return lang;
    }
    private static eLanguages GetLanguagePS4(eLanguages lang) {
        return lang;
    }
    private static eLanguages GetLanguageX64(eLanguages lang) { 
        // The Steam result fully replaces the system language, and any unlisted string gives E.
        // For example, a French system with the game set to english reports E.
        string steamLanguage = Steamworks.SteamApps.GetCurrentGameLanguage();
        switch (steamLanguage) {
            case "french":
                lang = eLanguages.F;
                break;
            case "german":
                lang = eLanguages.G;
                break;
            case "italian":
                lang = eLanguages.I;
                break;
            case "japanese":
                lang = eLanguages.J;
                break;
            case "spanish":
                lang = eLanguages.S;
                break;
            default:
                lang = eLanguages.E;
                break;
        }
        return lang;
    }
    private static eLanguages GetLanguageXB1(eLanguages lang) {
        return lang;
    }

}
