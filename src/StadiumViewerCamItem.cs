/*
 * A camera button row. Initialize stores the viewer and the camera type and shows the type's name,
 * and a click asks the viewer to switch to that camera.
 */
using UnityEngine;

public class StadiumViewerCamItem : MonoBehaviour
{
    StadiumViewer viewer;
    public CameraType type;

    public UILabel label_name;

    public void Initialize(StadiumViewer sv, CameraType cam)
    {
        viewer = sv;
        type = cam;
        label_name.text = cam.ToString();
    }

    public void OnClick()
    {
        viewer.SetCamera(type);
    }
}
