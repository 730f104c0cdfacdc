/*
 * Writes the Google game ID, Facebook ID and one-store ID from GPSDKSettings into the project's
 * Android manifest as meta-data entries under application. UpdateAndroidSettings builds the path
 * under Application.dataPath and makes sure its folder exists. UpdateManifest then loads the XML,
 * finds manifest and then application, and hands each new element to SetOrReplaceXmlElement, which
 * replaces a same-named sibling or appends the element. The one-store entry's value depends on
 * GPSDK.isGooglePlayBuild, which InitSDK sets from GPSDKSettings and which is false before that.
 */
using UnityEngine;
using System.IO;
using System.Xml;

namespace Gong.Platform
{
	public class GPSDKAndroidSettings
	{
		public const string AndroidManifestFile = "Plugins/Android/AndroidManifest.xml";

		public const string GoogleGameIDMetaDataName = "com.google.android.gms.games.APP_ID";
		public const string GoogleAppGameIDMetaDataName = "com.google.android.gms.appstate.APP_ID";
		public const string FacebookIDMetaDataName = "com.facebook.sdk.ApplicationId";
        public const string OnestoreIDMetaDataName = "ONESTORE_ID";

		public static void UpdateAndroidSettings()
		{    
	        string _fullPath = Path.Combine(Application.dataPath, AndroidManifestFile);

	        // The manifest file itself must already exist here for Load to read it.
	        Directory.CreateDirectory(Path.GetDirectoryName(_fullPath));

	        UpdateManifest(_fullPath);
		}
		
		private static void UpdateManifest(string fullPath)
		{
			string _googleGameID = GPSDKSettings.GoogleGameID;
			string _facebookID = GPSDKSettings.FacebookID;
            string _onestoreID = GPSDKSettings.OnestoreID;
			
	        XmlDocument _doc = new XmlDocument();
	        _doc.XmlResolver = null;
	        _doc.Load(fullPath);
			
	        if (_doc == null)
	        {
	            Debug.LogError("Couldn't load " + fullPath);
	            return;
	        }

	        XmlNode _manifest = FindChildNode(_doc, "manifest");
	        XmlNode _application = FindChildNode(_manifest, "application");

	        if (_application == null)
	        {
	            Debug.LogError("Error parsing " + fullPath );
	            return;
	        }

			// The URI bound to the android prefix, used for every name and value attribute and by
			// TryFindElementWithAndroidName when matching names.
			string _androidNamespace = _application.GetNamespaceOfPrefix("android");

			if( _googleGameID.Length > 0 )
			{
				XmlElement _gameServElem = _doc.CreateElement("meta-data");
				_gameServElem.SetAttribute("name", _androidNamespace, GoogleGameIDMetaDataName);
				// The stored value is a backslash, a space, then the ID, so ID 1234 gives \ 1234.
				_gameServElem.SetAttribute("value", _androidNamespace, string.Format("\\ " + _googleGameID));
				SetOrReplaceXmlElement(_application, _gameServElem);
			}
			
			if( _googleGameID.Length > 0 )
			{
				XmlElement _appGameServElem = _doc.CreateElement("meta-data");
				_appGameServElem.SetAttribute("name", _androidNamespace, GoogleAppGameIDMetaDataName);
				_appGameServElem.SetAttribute("value", _androidNamespace, string.Format("\\ " + _googleGameID));
				SetOrReplaceXmlElement(_application, _appGameServElem);
			}
			
			if( _facebookID.Length > 0 )
			{
				XmlElement _facebookElem = _doc.CreateElement("meta-data");
				_facebookElem.SetAttribute("name", _androidNamespace, FacebookIDMetaDataName);
				// Here the prefix is a backslash, a space and fb, so ID 1234 gives \ fb1234.
				_facebookElem.SetAttribute("value", _androidNamespace, string.Format("\\ fb" + _facebookID));
				SetOrReplaceXmlElement(_application, _facebookElem);
			}

            // 원스토어 연동여부
            XmlElement _onestoreOnOffElem = _doc.CreateElement("meta-data");
			_onestoreOnOffElem.SetAttribute("name", _androidNamespace, OnestoreIDMetaDataName);

            // With no one-store ID on a non-Google-Play build, no value attribute is set and the
            // entry keeps only its name; a Google Play build writes an empty value.
            if( !GPSDK.isGooglePlayBuild )
            {
                // 원스토어 연동
                if (_onestoreID.Length > 0)
				{
                    _onestoreOnOffElem.SetAttribute("value", _androidNamespace, _onestoreID);
                }
            }
            else
            {
                // 구글플레이 연동
                _onestoreOnOffElem.SetAttribute("value", _androidNamespace, string.Empty);
            }

            SetOrReplaceXmlElement(_application, _onestoreOnOffElem);
			
			// Prettyify the file...
			XmlWriterSettings _xmlSettings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };

			// XmlWriter.Create overwrites the loaded file with two-space indents and CRLF line
			// breaks.
			using (XmlWriter xmlWriter = XmlWriter.Create(fullPath, _xmlSettings))
			{
				_doc.Save(xmlWriter);
			}
		}
		
		private static XmlNode FindChildNode(XmlNode parent, string name)
		{
			// Only direct children are scanned; the first exact name match wins, and null means
			// none.
			for (XmlNode _curr = parent.FirstChild; _curr != null; _curr = _curr.NextSibling)
			{
				if (_curr.Name.Equals(name))
				{
					return _curr;
				}
			}
			return null;
		}

		private static void SetOrReplaceXmlElement(XmlNode parent, XmlElement newElement)
		{
			string _attrNameValue = newElement.GetAttribute("name");
			string _attrElementType = newElement.Name;
			
			XmlElement _oldElement;
			// Passing the element's own tag limits the search to meta-data siblings, so an
			// activity with the same android:name is never replaced.
			bool _bFound = TryFindElementWithAndroidName(parent, _attrNameValue, out _oldElement, _attrElementType);
			
			if (_bFound)
			{
				// ReplaceChild keeps the old entry's position; without the lookup, each run would
				// append a duplicate.
				parent.ReplaceChild(newElement, _oldElement);
			}
			else
			{
				parent.AppendChild(newElement);
			}
		}
		
		private static bool TryFindElementWithAndroidName(XmlNode parent, string attrNameValue,
		    out XmlElement element, string elementType = "activity")
		{
			string _androidNamespace = parent.GetNamespaceOfPrefix("android");
			
			for (XmlNode _curr = parent.FirstChild; _curr != null; _curr = _curr.NextSibling)
			{
				XmlElement _currElement = _curr as XmlElement;
				
				if (_currElement != null && _currElement.Name == elementType)
				{
					if (_currElement.GetAttribute("name", _androidNamespace) == attrNameValue)
					{
						element = _currElement;
						return true;
					}
				}
			}
			
			element = null;
			return false;
		}
	}
}
