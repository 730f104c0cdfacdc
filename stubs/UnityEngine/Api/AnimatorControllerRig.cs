// Stand-in for the Unity engine: the rig of an animated model prefab (its bone and attachment objects), read from a plain text file.
using System.IO;

namespace UnityEngine
{
	internal static class AnimatorControllerRig
	{
		// The file PATH.prefab.txt under the resources folder names, one a line, the paths of the model's
		// child objects that its scripts look up by name (bones, hands); the prefab is a blank placeholder
		// holding them. Null when there is no such file.
		internal static GameObject LoadPrefab(string root, string path)
		{
			string file = RuntimeAnimatorController.FindFile(root, path.Replace('\\', '/').Trim('/') + ".prefab.txt");
			if (file == null) return null;
			GameObject go = Runtime.Placeholders.MakePrefab(Path.GetFileName(path));
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				go.transform.Find(line);
			}
			return go;
		}
	}
}
