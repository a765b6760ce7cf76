/*
 * Reads sprite rectangles from a text asset laid out as blocks of lines: a "string name = ..."
 * line followed by x, y, width and height lines. Start parses the asset once and logs each entry,
 * while Test only logs the names it finds.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtlasHelper : MonoBehaviour
{
    public TextAsset Txt;
    // Start is called before the first frame update
    void Start()
    {
        GetSpriteDataList();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Test()
    {
        // Splitting on '\n' can leave a trailing '\r' on each line, which Trim then removes.
        var lineArr = Txt.text.Split('\n');
        for (int i = 0; i < lineArr.Length; i++)
        {
            if (lineArr[i].Contains("string name"))
            {
                string tempStr = lineArr[i].Replace("string name = ", string.Empty);
                tempStr = tempStr.Trim();
                Debug.Log("name=" + tempStr);
            }
        }
    }

    /// <summary>
    /// 获得精灵数据
    /// </summary>
    /// <returns></returns>
    public List<UISpriteData> GetSpriteDataList()
    {
        List<UISpriteData> ret = new List<UISpriteData>();
        var lineArr = Txt.text.Split('\n');
        for (int i = 0; i < lineArr.Length; i++)
        {
            // Each name line starts a block, so the next four lines must hold x, y, width and
            // height in that order; otherwise int.Parse throws, and a name line within the last
            // four lines reads past the array.
            if (lineArr[i].Contains("string name"))
            {
                var item = new UISpriteData();
                // For example, the line string name = "arrow"; gives the name arrow once the
                // prefix, whitespace and quotes are stripped.
                item.name = lineArr[i].Replace("string name = ", string.Empty).Trim().Replace("\"", string.Empty);
                // Each prefix is removed by exact text, so "int x = 12" parses to 12 only if the
                // spacing matches.
                item.x = int.Parse(lineArr[i + 1].Replace("int x = ", string.Empty).Trim());
                item.y = int.Parse(lineArr[i + 2].Replace("int y = ", string.Empty).Trim());
                item.width = int.Parse(lineArr[i + 3].Replace("int width = ", string.Empty).Trim());
                item.height = int.Parse(lineArr[i + 4].Replace("int height = ", string.Empty).Trim());
                Debug.Log("name=" + item.name + " x=" + item.x + " y=" + item.y + " w=" + item.width + " h=" + item.height);
                ret.Add(item);
            }
        }
        return ret;
    }
}
