/*
 * A stadium button row. Initialize keeps the viewer and the stadium row and shows its ID and
 * "[region] name", and a click loads that stadium through StadiumViewer.Load using its uID.
 */
using UnityEngine;

public class StadiumViewerItem : MonoBehaviour 
{
    private StadiumViewer viewer;
    private StadiumData stadium;

    public UILabel label_name;
    public UILabel label_ID;
	
    public void Initialize(StadiumViewer sv, StadiumData data)
    {
        viewer      = sv;
        stadium     = data;
        label_ID.text   = data.uID.ToString();
        label_name.text = string.Format("[{0}] {1}", data.regionName, data.name);
    }

    public void OnClick()
    {
        viewer.Load(stadium.uID);
    }
}
