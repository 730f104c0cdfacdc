// 64비트 바이너리 확장구조체 (유니티가 설치되있어야 됨)
public struct Bit64Flag
{
    public ulong value;

    public Bit64Flag(ulong value)
    {
        this.value = value;
    }

    // 상태체크
    public bool isActive { get { return 0 < value ? true : false; } }

    // 활성/비활성 설정
    public void Active(int index)
    {
        // Valid indexes are 0 to 63. The shift count of a ulong is masked to 6 bits, so 64 wraps
        // to bit 0.
        value |= (1uL << index);
    }
    public void Active(params int[] indexes)
    {
        for (int i = 0; i < indexes.Length; i++)
        {
            Active(indexes[i]); // <값을 지정한 인덱스까지 시프트> + <값을 현재의 값기준으로 추가합성>
        }
    }
    public void Remove(int index)
    {
        value &= ~(1uL << index);
    }

    public void Clear()
    {
        value = 0;
    }

    // 값확인용
    public bool this[int index] { get { return IsActive(index); } }
    public bool IsActive(int index)
    {
        // 1uL keeps the shift 64-bit, so the high bits test correctly.
        return 0 < (value & (1uL << index)) ? true : false;
    }

    public bool Equals(Bit64Flag _flag)
    {
        return _flag.value == value ? true : false;
    }
}
