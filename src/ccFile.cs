using UnityEngine;
using System.IO;
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Bson;

/// <summary>
/// JSON/BSON file handling introduced in 1.0.0.16, with our own implementation of Json.NET's FileHandler.cs 
/// (only exposes the minimal amount of functionality required for simple higher & lower-level operations on files).
/// Additionally, includes Json serialization-deserialization functionality, which includes a few new methods
/// such as persisting to disk and converting JSON formats to one-another.
/// 
/// Changes:
/// 1.0.0.16
/// - Added JSON-to-file, file-to-JSON, binary-file-to-JSON and more complex conversions.
/// </summary>
public static class ccFile  
{
   //------------------------------------------------------------------------+
   // PUBLIC STATIC METHODS: I/O                                             |
   //------------------------------------------------------------------------+
   /// <summary>
   /// Determines whether specified file <paramref name="filename"/> exists on disk.
   /// </summary>
   /// <param name="filename">
   /// Filename to be checked.
   /// </param>
   /// <returns>
   /// True if exists, false otherwise.
   /// </returns>
   public static bool Exists(string filename)
   {
      return File.Exists(filename);
   }
   

   /// <summary>
   /// Loads file <paramref name="fileName"/> to a string buffer.
   /// </summary>
   /// <param name="fileName">
   /// Filename.
   /// </param>
   /// <returns>
   /// Raw file data in a string buffer.
   /// </returns>
   public static string Load(string fileName)
   {
      // Stays null if opening or reading fails, so callers must handle null.
      string data = null;
      
      try
      {
         // Reads as UTF-8; this StreamReader constructor still honours a byte order mark if one is
         // present.
         using(StreamReader sr = new StreamReader(fileName, System.Text.Encoding.UTF8))
         {
            data = sr.ReadToEnd();
            sr.Close();
         }
      }
      catch(Exception ex)
      {
         Debug.LogException(ex);
      }
      
      return data;
   }



   /// <summary>
   /// Saves a string content <paramref name="data"/> in file <paramref name="fileName"/>.
   /// 
   /// Note that this method will overwrite existing files, therefore precaution is required
   /// when invoking this method.
   /// </summary>
   /// <param name="data">
   /// String data to be written to file.
   /// </param>
   /// <param name="fileName">
   /// Destination file name.
   /// </param>
   public static void Save(string data, string fileName)
   {
      // Failures are logged, never thrown, so a caller cannot tell whether the write happened.
      try
      {
         // false means overwrite: an existing file is truncated, not appended to.
         using(StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
         {
            sw.Write(data);
            sw.Close();
         }
         
      } catch(Exception ex)
      {
         Debug.LogException(ex);
      }
   }



   //------------------------------------------------------------------------+
   // PUBLIC STATIC METHODS: JSON/BSON File Serialization/Deserialization    |
   //------------------------------------------------------------------------+
   public static void SaveBson(object obj, string fileName)
   {
      try
      {
         using(FileStream fs = new FileStream(fileName, FileMode.Create))
         {
            JsonSerializer serializer  = new JsonSerializer();

            BsonWriter bsonWriter      = new BsonWriter(fs);

            serializer.Serialize(bsonWriter, obj);
         }
      } catch(Exception ex)
      {
         Debug.LogException(ex);
      }
   }
   

   /// <summary>
   /// Returns default(T) on any failure: null for classes, the zero value for structs.
   /// </summary>
   public static T LoadBson<T>(string fileName)
   {
      try
      {
         // FileMode.Open throws on a missing file; the catch turns that into default(T).
         using(FileStream fs = new FileStream(fileName, FileMode.Open))
         {
            JsonSerializer serializer = new JsonSerializer();
            
            BsonReader bsonReader = new BsonReader(fs);
            
            return serializer.Deserialize<T>(bsonReader);
            
            
         }
      } catch(Exception ex)
      {
         Debug.LogException(ex);
      }

      // Reached only when the try block threw.
      return default(T);
   }



   //------------------------------------------------------------------------+
   // RAW SERIALIZATION/DESERIALIZATION                                      |
   //------------------------------------------------------------------------+
   public static string ConvertToBson(object obj)
   {
      string data = null;
      
      try
      {
         using(MemoryStream ms = new MemoryStream())
         {
            JsonSerializer serializer  = new JsonSerializer();
            
            BsonWriter bsonWriter      = new BsonWriter(ms);
            
            serializer.Serialize(bsonWriter, obj);

            // Base64 keeps the binary bytes, which are not text, whole.
            data = Convert.ToBase64String(ms.ToArray());
         }
      } catch(Exception ex)
      {
         Debug.LogException(ex);
      }

      return data;     
   }
   

   /// <summary>
   /// The Base64 string of ConvertToBson is turned back into bytes before BSON parsing.
   /// </summary>
   public static T ConvertFromBson<T>(string data)
   {
      try
      {
         using(Stream stream = new MemoryStream(Convert.FromBase64String(data)))
         {
            JsonSerializer serializer = new JsonSerializer();
            
            BsonReader bsonReader = new BsonReader(stream);
            
            return serializer.Deserialize<T>(bsonReader);
         }
      } catch(Exception ex)
      {
         Debug.LogException(ex);
      }
      
      return default(T);
   }


   /// <summary>
   /// Converts the string <paramref name="s"/> into a <see cref="Stream"/> object, as
   /// shown in this StackOverflow <see href="http://stackoverflow.com/a/768009/706456"/> reference.
   /// </summary>
   /// <param name="s">
   /// String instance to be converted.
   /// </param>
   /// <returns>
   /// <see cref="Stream"/>.
   /// </returns>
   public static Stream GetStreamFromString(string s)
   {
      MemoryStream stream = new MemoryStream();
      
      // Uses StreamWriter's default UTF-8 without a byte order mark. The writer is not disposed,
      // since that would also close the stream returned to the caller.
      StreamWriter writer = new StreamWriter(stream);
      writer.Write(s);
      // Flush pushes the buffered characters into the stream before rewinding.
      writer.Flush();
      // Without this rewind a reader would start at the end and see nothing.
      stream.Position = 0;
      
      return stream;
   }


}
