/*
 * Loads three menu CSV tables from Resources through FilePath.Convert, then filters their rows by
 * page for the menu code. Each row is split on commas with no quote handling. Column 0 names the
 * page as "p" plus a number, and column 1 holds either a command or the marker page_graphics.
 * ReadFile must run before the lookups, because they only search the lists it filled. A page's
 * command rows and its graphics row are served by separate methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CSVReader{

    /// <summary>
    /// Chooses which of the three loaded tables a lookup searches.
    /// </summary>
    public enum eMenuType{
        Title = 0,
        Game,
        RoundSelect,
        
    };

    private const string m_filePath  = "Menu";
    private const string m_fileNameTitle = "Title";
    private const string m_fileNameGame = "Game";
    private const string m_fileNameRoundSelect = "RoundSelect";

    private const string PREFIX_PAGE = "p";
    private const string PAGE_GRAPHICS = "page_graphics";

    /// <summary>
    /// One list per menu; each entry is the comma-split columns of one line.
    /// </summary>
    private List<string[]> m_allLinesTitle = new List<string[]>();
    private List<string[]> m_allLinesGame = new List<string[]>();
    private List<string[]> m_allLinesRoundSelect = new List<string[]>();

    // CSVファイルを最初に全部読む
    public void ReadFile(){

        // Clearing first keeps a repeated call from appending duplicate rows.
        m_allLinesTitle.Clear();
        m_allLinesGame.Clear();
        m_allLinesRoundSelect.Clear();

        // ファイルの読み込み
        Load(m_filePath,m_fileNameTitle, m_allLinesTitle);
        Load(m_filePath,m_fileNameGame, m_allLinesGame);
        Load(m_filePath, m_fileNameRoundSelect, m_allLinesRoundSelect);

    }
    // 現在のページのコマンド取得
    public void GetCurrentPageLines(eMenuType menuType,int page,ref List<string[]> list){
        // The caller's list is emptied, so an unknown menu type or a page with no rows returns it
        // empty.
        list.Clear();
        if (menuType == eMenuType.Title){
            Get(page, m_allLinesTitle, ref list);
        }
        else if (menuType ==eMenuType.Game){
            Get(page, m_allLinesGame, ref list);
        }
        else if (menuType == eMenuType.RoundSelect) {
            Get(page, m_allLinesRoundSelect, ref list);
        }
    }
    // 現在のページのタイトル画面グラフィックファイル名取得
    public void GetCurrentPageGraphics(eMenuType menuType, int page, ref string[] list) {
        // Unlike the command lookup, the array is left as passed in when nothing matches, so the
        // caller keeps its previous value.
        if (menuType == eMenuType.Title) {
            GetPageGraphics(page, m_allLinesTitle, ref list);
        }
        else if (menuType == eMenuType.Game) {
            GetPageGraphics(page, m_allLinesGame, ref list);
        }
        else if (menuType == eMenuType.RoundSelect) {
            GetPageGraphics(page, m_allLinesRoundSelect, ref list);
        }
    }

    static bool Load(string path,string fileName, List<string[]> allLine){
        
        // Returns false without touching the list when no TextAsset exists at the resolved path;
        // ReadFile ignores the result.
        string tPath = FilePath.Convert(Title.GetName(),path,fileName);
        TextAsset csvFile = Resources.Load(tPath) as TextAsset;

        if (csvFile){
            // TextAssetをStringReaderに変換
            StringReader reader = new StringReader(csvFile.text);
            // Peek returns -1 at the end of the text, so every line is added, and an empty line
            // becomes a one-element array.
            while (reader.Peek() > -1)
            {
                string line = reader.ReadLine();
                string[] cols = line.Split(','); //,で区切られた要素を取り出して配列に
                allLine.Add(cols);
            }
            return true;
        }
        return false;

    }

    // 対象ページコマンド取得
    static void Get(int page, List<string[]> allLine, ref List<string[]> list){
        for (int i = 0; i < allLine.Count; i++){
            // Column 0 must equal "p" plus the page exactly, so page 2 matches "p2" but not "p20".
            // Matching rows other than page_graphics are kept in file order.
            if (allLine[i][0].CompareTo(PREFIX_PAGE + page) == 0 && allLine[i][1].CompareTo(PAGE_GRAPHICS)!=0){
                list.Add(allLine[i]); 
            }
        }
    }
    // 対象ページグラフィック取得
    static void GetPageGraphics(int page, List<string[]> allLine, ref string[] list) {
        for (int i = 0; i < allLine.Count; i++) {
            // Only the first page_graphics row for the page is used. The whole row, marker column
            // included, is handed back.
            if (allLine[i][0].CompareTo(PREFIX_PAGE + page) == 0 && allLine[i][1].CompareTo(PAGE_GRAPHICS) == 0) {
                list = allLine[i];
                break;
            }
        }
    }
}
