/*
 * Resolves Resources-relative paths for per-title assets by trying a fixed list of candidate
 * folders in order and returning the first where Resources.Load finds something. Each root in
 * headpath is tried in full before the next one, and within a root the title folder comes before
 * TitleCommon. Texture lookups also try a language folder before an All folder. When nothing
 * matches, a message is logged and the last candidate tried is still returned, so loading that
 * path yields null.
 */
using UnityEngine;

public class FilePath
{
    // headPathを前に追加するとそちらから検索する
    private static readonly string[] headpath = new string[] {
        "Target/",
        "Common/"
    };

    /// <summary>
    /// For title T, path P and file F the order is Target/T/P/F, Target/TitleCommon/P/F,
    /// Common/T/P/F, then Common/TitleCommon/P/F.
    /// </summary>
    public static string Convert(string title,string path, string fileName)
    {
        string tPath = string.Empty;

        foreach(var head in headpath){
            tPath = head +title+"/"+path+"/";
            if (ExistsFilePath(tPath, fileName)){
                return tPath + fileName;
            }
            tPath = head +"TitleCommon/" + path + "/";
            if (ExistsFilePath(tPath, fileName)){
                return tPath + fileName;
            }
            // Logs only after the last root fails; earlier roots just fall through to the next.
            if (head.CompareTo(headpath[headpath.Length - 1]) == 0){
                Debug.LogFormat("file not found in Convert: {0} {1} {2}  {3}", title, path, fileName, tPath + fileName);
            }
        }
        return tPath + fileName;
    }
    
    public static string ConvertTextures(string title, string fileName)
    {
        string tPath = string.Empty;

        foreach (var head in headpath) {
            // タイトル/Textures/言語/ にあるかチェック
            tPath = head +title+ "/Textures/" + Language.GetDirectory();
            if (ExistsFilePath(tPath, fileName)) {
                return tPath + fileName;
            }

            // タイトル/Textures/All/ にあるかチェック
            tPath = head +title+ "/Textures/" + Language.GetAllDirectory();
            if (ExistsFilePath(tPath, fileName)) {
                return tPath + fileName;
            }

            // TitleCommon/Textures/言語/ にあるかチェック
            tPath = head +"TitleCommon/Textures/" + Language.GetDirectory();
            if (ExistsFilePath(tPath, fileName)) {
                return tPath + fileName;
            }

            // TitleCommon/Textures/All/ にあるかチェック
            tPath = head +"TitleCommon/Textures/" + Language.GetAllDirectory();
            if (ExistsFilePath(tPath, fileName)) {
                return tPath + fileName;
            }
            if (head.CompareTo(headpath[headpath.Length - 1]) == 0){
                Debug.LogFormat("file not found in ConvertTextures: {0} {1}  {2}", title, fileName, tPath + fileName);
            }
        }
        return tPath + fileName;

    }
    // ファイルの存在チェック
    private static bool ExistsFilePath(string path, string file)
    {
        // Resourcesフォルダへの相対パスで指定
        return Resources.Load(path + file) != null;
    }
}
