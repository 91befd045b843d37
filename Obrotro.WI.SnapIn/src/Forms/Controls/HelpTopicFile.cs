using System;
using System.Reflection;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
  /// <summary>
  /// attribute that contains the help file corresponding the topic enumeration
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class HelpTopicFile : Attribute
  {
    public String file;

    /// <summary>
    /// initialize the attribute with the name of the help file
    /// </summary>
    /// <param name="file">the help file html doc name</param>
    public HelpTopicFile(String file)
    {
      this.file = file;
    }

    /// <summary>
    /// get the help doc file name for the topic attribute
    /// </summary>
    /// <param name="topic"></param>
    /// <returns></returns>
    public static string GetFile(Object topic)
    {
      // Throws NullReferenceException if topic is null.
      Type type = topic.GetType();
      String help = null;

      // Looks the field up by ToString, so a combined or undefined enum value finds no field and
      // returns null.
      FieldInfo fieldInfo = type.GetField(topic.ToString());

      if (fieldInfo != null && Attribute.IsDefined(fieldInfo, typeof(HelpTopicFile)))
      {
        HelpTopicFile attribute =
          fieldInfo.GetCustomAttributes(typeof(HelpTopicFile), false)[0] as HelpTopicFile;
        // Only the first attribute is read; AttributeUsage does not allow more than one per field
        // anyway.
        help = attribute.file;
      }

      return help;
    }
  }
}
