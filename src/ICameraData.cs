// 카메라 데이터 : 하나(CameraData) 또는 여럿 중 무작위(CameraDataEx)
public interface ICameraData
{
    bool isValid { get; }
    CameraType getType { get; }
    CameraData getData { get; }
}
