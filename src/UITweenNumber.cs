using UnityEngine;

//
// 숫자 라벨
// - Set 으로 받은 값까지 지금 보이는 값에서 duration 동안 올려가며(내려가며) 보여준다.
// - 숫자는 천 단위 구분 기호를 붙여 보여준다. (예: 12,345)
//
[RequireComponent(typeof(UILabel))]
public class UITweenNumber : MonoBehaviour
{
    public float duration = 0.5f;

    private UILabel label;
    private int fromNumber;
    private int toNumber;
    private int shownNumber;
    private float elapsed;
    private bool isPlaying;

    public int number { get { return toNumber; } }

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    public void Set(int value)
    {
        if (label == null)
            label = GetComponent<UILabel>();

        fromNumber = shownNumber;
        toNumber = value;
        elapsed = 0f;

        // 시간이 없거나 꺼져 있으면 바로 보여준다.
        isPlaying = duration > 0f && fromNumber != toNumber && isActiveAndEnabled;
        if (!isPlaying)
            Show(toNumber);
    }

    void Update()
    {
        if (!isPlaying)
            return;

        elapsed += Time.deltaTime;
        float rate = Mathf.Clamp01(elapsed / duration);
        Show(Mathf.RoundToInt(Mathf.Lerp(fromNumber, toNumber, rate)));

        if (rate >= 1f)
            isPlaying = false;
    }

    void OnDisable()
    {
        // 꺼지면 마지막 값으로 맞춘다.
        if (isPlaying)
        {
            isPlaying = false;
            Show(toNumber);
        }
    }

    private void Show(int value)
    {
        shownNumber = value;
        if (label != null)
            label.text = string.Format("{0:n0}", value);
    }
}
