/*
 * Moves a file by copying it, then deleting the source; nothing changes when the target already
 * exists.
 */
using System;
using System.IO;

namespace TelnoVex.WCF.Utilities
{
  public class RenameFile
  {
    public static void Main(string oldName, string newName)
    {
      // Read before the copy, so it still records whether the target existed beforehand and gates
      // the delete below.
      bool isExist = File.Exists(newName);
      if (!isExist && File.Exists(oldName)) File.Copy(oldName, newName);

      if (File.Exists(oldName))
      {
        try
        {
          if (oldName != newName && !isExist) File.Delete(oldName);
        }
        catch (Exception e)
        {
          Console.WriteLine("The deletion failed: {0}", e.Message);
        }
      }
      else
      {
        Console.WriteLine("Specified file doesn't exist");
      }
    }
  }
}
