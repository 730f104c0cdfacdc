/*
 * File helpers that write bytes, delete a file and write text. On invalid input each one logs an
 * error and skips the work instead of throwing. Any exception from the file system itself is
 * logged and then passed up to the caller.
 */
using System;
using System.IO;
using UnityEngine;

namespace Garlania.Helper
{
	public class StreamHelper
	{
		public static void SaveToLocal(byte[] bytes, string pathToSave)
		{
			try
			{
				// Null or zero-length data writes nothing, and any file already at the path is
				// left untouched.
				if (bytes == null || 0 >= bytes.Length)
				{
					Debug.LogError("[StreamHelper - SaveToLocal] Save Bytes is null or empty");
				}
				else
				{
					if (string.IsNullOrEmpty(pathToSave))
					{
						Debug.LogError("[StreamHelper - SaveToLocal] Invalid Path");
					}
					else
					{
						// FileMode.Create truncates an existing file, so the new bytes replace its
						// whole content.
						using (FileStream fileStream = new FileStream(pathToSave, FileMode.Create))
						{
							fileStream.Seek(0L, SeekOrigin.Begin);
							fileStream.Write(bytes, 0, bytes.Length);
							fileStream.Flush();
							fileStream.Dispose();
							fileStream.Close();
						}
						Debug.LogFormat("[StreamHelper - SaveToLocal] File is Saved : {0}", new object[]
						{
							pathToSave
						});
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				throw ex;
			}
		}

		public static void DeleteFromLocal(string pathToDelete)
		{
			try
			{
				if (string.IsNullOrEmpty(pathToDelete))
				{
					Debug.LogError("[StreamHelper - DeleteFromLocal] Invalid Path");
				}
				else
				{
					// A missing file is only logged, so deleting the same path twice does not
					// throw.
					if (!File.Exists(pathToDelete))
					{
						Debug.LogError("[StreamHelper - DeleteFromLocal] File is Not Exist");
					}
					else
					{
						File.Delete(pathToDelete);
						Debug.LogFormat("[StreamHelper - DeleteFromLocal] File is Deleted : {0}", new object[]
						{
							pathToDelete
						});
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				throw ex;
			}
		}

		public static void WriteText(string text, string filePath)
		{
			try
			{
				if (string.IsNullOrEmpty(filePath))
				{
					Debug.LogError("[StreamHelper - WriteText] Invalid Path");
				}
				else
				{
					FileInfo fileInfo = new FileInfo(filePath);
					// CreateText overwrites any existing file; empty text leaves an empty file.
					using (StreamWriter streamWriter = fileInfo.CreateText())
					{
						streamWriter.Write(text);
						streamWriter.Dispose();
						streamWriter.Close();
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				throw;
			}
		}
	}
}
