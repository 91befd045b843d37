/*
 * Parses key=value settings text into a case-insensitive lookup while keeping every source line,
 * so the text can be written back with its comments, blank lines and order intact. lineMap holds
 * one entry per line, keyMap maps each upper-cased key to its line entry, and hashMap holds only
 * live values under the same keys. A line starting with # or ! that contains key=value becomes a
 * commented-out setting. Such a setting has a line and a key entry but no value, writes back
 * commented, and comes to life in place if the key is later set. Config regenerates the text from
 * lineMap, reading current values through the indexer.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;

namespace Obrotro.WI.ConfigModel.Parsing
{
  public class ConfigurationDataMap
  {
    /// <summary>
    /// Keys are upper-cased with a fixed en culture, so lookups do not vary with the machine's
    /// culture.
    /// </summary>
    private CultureInfo CULTURE = new CultureInfo("en");
    private Hashtable hashMap   = new Hashtable(100);
    private const string NEWLINE = "\r\n";
    private ArrayList   lineMap = new ArrayList(100);
    private Hashtable   keyMap  = new Hashtable(100);

    /// <summary>
    /// The key must be in neither table, because Hashtable.Add throws on a duplicate.
    /// </summary>
    internal void AddSetting(string key, string upperCaseKey, string settingValue)
    {
      ItemLine itemLine = new ItemLine(key, this);
      lineMap.Add(itemLine);
      keyMap.Add(upperCaseKey, itemLine);
      hashMap.Add(upperCaseKey, settingValue);
    }

    internal void AddCommentedOutSetting(string key, string upperCaseKey, string commentedOutValue)
    {
      ItemLine itemLine = new ItemLine(key, this, commentedOutValue);
      lineMap.Add(itemLine);
      keyMap.Add(upperCaseKey, itemLine);
    }

    /// <summary>
    /// Turns a commented-out setting's line into a plain comment and drops its key, which frees the
    /// key for a new AddSetting. Any exception, as for a key not in keyMap, is swallowed and leaves
    /// both tables unchanged.
    /// </summary>
    internal void CommentedOutSettingToComment(string upperCaseKey)
    {
      try
      {
        ItemLine itemLine = (ItemLine)keyMap[upperCaseKey];
        int index = lineMap.IndexOf(itemLine);
        lineMap[index] = itemLine.MakeCommentLine();
        keyMap.Remove(upperCaseKey);
      }
      catch {}
    }

    public ConfigurationDataMap(string source)
    {
      // Whitespace around the whole text is dropped first, so blank lines at the start do not
      // count toward line numbers. Trimming each line also removes the carriage return of CRLF
      // input.
      string[] lineArray = source.Trim().Split('\n');
      foreach (string untrimmedLine in lineArray)
      {
        string line = untrimmedLine.Trim();
        int length = line.Length;
        if (length == 0)
          lineMap.Add(BlankLine.obj);
        else
        {
          char firstChar = line[0];
          if (firstChar == '#' || firstChar == '!')
          { // to handle commented-out setting
            string commentContent = line.Substring(1).Trim();
            int index = commentContent.IndexOf('=');
            // An index of 0 means the text starts with =, so there is no key and the line stays a
            // plain comment. A second commented-out line for a key that is already known is also
            // kept only as plain text.
            if (index > 0)
            {
              string key = commentContent.Substring(0, index).Trim();
              string upperCaseKey = key.ToUpper(CULTURE);
              if (keyMap.Contains(upperCaseKey))
                lineMap.Add(new CommentLine(line));
              else
                AddCommentedOutSetting(key, upperCaseKey, commentContent.Substring(index + 1).Trim());
            }
            else
              lineMap.Add(new CommentLine(line));
          }
          else
          {
            // A line with no key, either no = or a leading =, is kept but rewritten as a comment
            // prefixed with "! ", so it exports commented.
            int index = line.IndexOf('=');
            if (index > 0)
            {
              string key = line.Substring(0, index).Trim();
              string upperCaseKey = key.ToUpper(CULTURE);

              // A known key either has a live value or is only commented out. In both cases the
              // old line becomes a plain comment and the new value gets a line here, so the last
              // assignment wins. Example: "A=1" then "A=2". Remove first moves 1 into the old
              // line's commented-out value, that line is then rewritten as "# A=1", and Config
              // later yields "# A=1" and "A=2".
              if (keyMap.Contains(upperCaseKey))
              {
                if (hashMap.Contains(upperCaseKey))  // there are two assignments to other than commented-out setting
                  Remove(key);
                CommentedOutSettingToComment(upperCaseKey); // to let commented-out setting become a true commented line
                AddSetting(key, upperCaseKey, line.Substring(index + 1).Trim());
              }
              else
                AddSetting(key, upperCaseKey, line.Substring(index + 1).Trim());
            }
            else
              lineMap.Add(new CommentLine("! " + line));
          }
        }
      }
    }

    /// <summary>
    /// Every line ends with CRLF, including the last, whatever line endings the input used.
    /// </summary>
    public string Config
    {
      get
      {
        StringBuilder stringBuilder = new StringBuilder(2000);
        foreach (SourceLine i in lineMap)
          i.AppendTo(stringBuilder);
        return stringBuilder.ToString();
      }
    }

    public string this[string key]
    {
      // Returns only live values, so a commented-out or removed key gives null. Unlike the setter,
      // the getter does not trim key, so " A" does not find A.
      get
      {
        if (key != null)
        {
          key = key.ToUpper(CULTURE);
          return (string)hashMap[key];
        }
        return null;
      }
      // A null key or value, or a blank key, is ignored silently. An existing line for the key,
      // live or commented out, is reused, so the value appears where the key already was. A new
      // key is appended at the end, and the line keeps the casing first written.
      set
      {
        if ((key != null) && (value != null))
        {
          key = key.Trim();
          if (key.Length > 0)
          {
            string storageKey = key.ToUpper(CULTURE);
            if (!keyMap.Contains(storageKey))
            {
              ItemLine keyObj = new ItemLine(key, this);
              lineMap.Add(keyObj);
              keyMap.Add(storageKey, keyObj);
            }
            hashMap[storageKey] = value.Trim();
          }
        }
      }
    }

    /// <summary>
    /// Turns a live setting into a commented-out one: the old value is kept on its line, so Config
    /// writes "# key=value" in the same place. A key with no live value is left as is. key must not
    /// be null.
    /// </summary>
    public void Remove(string key)
    {
      string storageKey = key.ToUpper(CULTURE);
      ItemLine keyObj = (ItemLine)keyMap[storageKey];
      string oldValue = (string)hashMap[storageKey];

      if (oldValue != null)
      {
        if (keyObj != null)
          keyObj.commentedOutValue = oldValue;
        hashMap.Remove(storageKey);
      }
    }

    /// <summary>
    /// Only live values count, so a commented-out key reports false.
    /// </summary>
    public bool Contains(string key)
    {
      if (key != null)
      {
        key = key.ToUpper(CULTURE);
        return hashMap.Contains(key);
      }
      return false;
    }

    /// <summary>
    /// Returns the 1-based position in lineMap. This matches the line in the trimmed source,
    /// because the constructor adds exactly one entry per line. A key in neither table gives 0,
    /// since IndexOf returns -1, and a null key gives -1. Commented-out keys have numbers too.
    /// </summary>
    public int GetLineNumber(string key)
    {
      if (key != null)
      {
        key = key.ToUpper(CULTURE);
        object keyObj = keyMap[key];
        return lineMap.IndexOf(keyObj) + 1;
      }
      return -1;
    }

    /// <summary>
    /// Matches case-insensitively but returns the keys upper-cased, in Hashtable order.
    /// Commented-out keys are included because it walks keyMap.
    /// </summary>
    public StringCollection GetKeysStartsWith(string prefix)
    {
      StringCollection keys = new StringCollection();
      foreach (string key in keyMap.Keys)
      {
        if (key.StartsWith(prefix, true, CULTURE))
        {
          keys.Add(key);
        }
      }
      return keys;
    }

    private interface SourceLine
    {
      void AppendTo(StringBuilder stringBuilder);
    }

    /// <summary>
    /// One shared instance stands for every blank line.
    /// </summary>
    private class BlankLine: SourceLine
    {
      public static BlankLine obj
      {
        get { return singleton; }
      }

      private BlankLine()
      {}

      public void AppendTo(StringBuilder stringBuilder)
      {
        stringBuilder.Append(NEWLINE);
      }

      private static BlankLine singleton = new BlankLine();
    }

    private class CommentLine: SourceLine
    {
      private string content;

      internal CommentLine(string comment)
      {
        content = comment;
      }

      public void AppendTo(StringBuilder stringBuilder)
      {
        stringBuilder.Append(content);
        stringBuilder.Append(NEWLINE);
      }
    }

    /// <summary>
    /// Line for a key. content keeps the key as first written, and the value is looked up at output
    /// time, so changes made through the indexer show without touching the line.
    /// </summary>
    private class ItemLine: SourceLine
    {
      private string content;
      private ConfigurationDataMap map;
      /// <summary>
      /// Written after "# " when the key has no live value; it is empty for keys added without one.
      /// </summary>
      internal string commentedOutValue;

      internal ItemLine(string key, ConfigurationDataMap dataMap)
      {
        content = key;
        map = dataMap;
        commentedOutValue = "";
      }

      internal ItemLine(string key, ConfigurationDataMap dataMap, string exampleValue)
      {
        content = key;
        map = dataMap;
        commentedOutValue = exampleValue;
      }

      /// <summary>
      /// Freezes the current commented-out text, so later changes to the key no longer affect this
      /// line.
      /// </summary>
      internal CommentLine MakeCommentLine()
      {
        return new CommentLine("# " + content + "=" + commentedOutValue);
      }

      /// <summary>
      /// Looks the value up through the indexer by the written key, which the indexer upper-cases.
      /// A line with no live value is written as "# key=" followed by commentedOutValue.
      /// </summary>
      public virtual void AppendTo(StringBuilder stringBuilder)
      {
        string value = map[content];
        if (value == null)
        {
          stringBuilder.Append("# ");
          value = commentedOutValue;
        }
        stringBuilder.Append(content);
        stringBuilder.Append("=");
        stringBuilder.Append(value);
        stringBuilder.Append(NEWLINE);
      }
    }
  }
}
