// 32비트 바이너리 확장구조체 (유니티가 설치되있어야 됨)
public struct Bit32Flag
{
    public uint value;

    public Bit32Flag(int value) : this((uint)value)
    {
    }
    
    public Bit32Flag(uint value)
    {
        this.value = value;
    }

    // 상태체크
    public bool isActive{ get{ return 0 < value ? true : false; } }   

    // 활성/비활성 설정
    public void Active(int index)
    {
        // Valid indexes are 0 to 31. C# masks the shift count of an int to 5 bits, so index 32
        // wraps around to bit 0.
        value |= (uint)((1 << index)); // <값을 지정한 인덱스까지 시프트> + <값을 현재의 값기준으로 추가합성>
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
        // Clearing a bit that is not set leaves the value unchanged.
        value &= (uint)(~(1<< index));  // <값을 지정한 인덱스까지 시프트> + <OR연산>를 역전시킨 비트 + <값을 삭제합성>
    }

    public void Clear()
    {
        value = 0;
    }

    // 값확인용
    public bool this[int index]{ get { return IsActive( index ); } }
    public bool IsActive( int index )
    {
        // Bit 31 works too, because the test is done on the uint.
        return 0 < (value & (uint)(1 << index)) ? true : false; // <값을 지정한 인덱스까지 시프트> + <AND연산>
    }

    public bool Equals(Bit32Flag _flag)
    {
        return _flag.value == value ? true : false;
    }

    /// <summary>
    /// This works on a copy and returns the new value. The value passed in is not changed.
    /// </summary>
    public static uint Attach(uint value, int index)
    {
        Bit32Flag flag = new Bit32Flag(value);
        flag.Active( index );
        return flag.value;
    }

    public static uint Detach(uint value, int index)
    {
        Bit32Flag flag = new Bit32Flag(value);
        flag.Remove( index);
        return flag.value;
    }
}
