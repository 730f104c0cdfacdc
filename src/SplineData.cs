/*
 * Holds the lookup tables the Spline class evaluates with. There are four 257-entry weight curves,
 * one per control point in a segment, and one square inverse matrix for each waypoint count from 4
 * to 10. Initialize must be called after construction. It allocates the arrays and fills them in a
 * fixed order from the SPLData binary resource. The getters then return the curve or matrix for an
 * index, or null for any index without a table.
 */
using System;
using System.IO;
using UnityEngine;

public class SplineData
{
    #region Spline Data Vars
    /// <summary>
    /// 가중치를 계산하는데 사용된다 ,,,[0]은 현재 위치
    /// </summary>
    [HideInInspector]
    public float[] SPPosition0;
    /// <summary>
    /// 가중치를 계산하는데 사용된다 ,,,[0]은 현재 위치
    /// </summary>
    [HideInInspector]
    public float[] SPPosition1;
    /// <summary>
    /// 가중치를 계산하는데 사용된다 ,,,[0]은 현재 위치
    /// </summary>
    [HideInInspector]
    public float[] SPPosition2;
    /// <summary>
    /// 가중치를 계산하는데 사용된다 ,,,[0]은 현재 위치
    /// </summary>
    [HideInInspector]
    public float[] SPPosition3;

    /// <summary>
    /// GTable을 저장함 (역행렬)
    /// </summary>
    [HideInInspector]
    public float[] rapGTable4;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable5;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable6;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable7;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable8;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable9;
    /// <summary>
    /// 	<see cref="rapGTable4"/>
    /// </summary>
    [HideInInspector]
    public float[] rapGTable10;
    #endregion

    private const int SPL_WEIGHT = 256;

    public SplineData()
    {

    }

    /// <summary>
    /// 기본 생성자에서 선언하는게 아니라 이 메소드를 번거롭지만 따로 구현해야함
    /// </summary>
    public bool Initialize()
    {
        // The sizes must match the resource layout. Each curve has 257 floats, so the lookup one
        // past any of the 256 steps stays in range. Each matrix has dim × dim floats.
        SPPosition0 = new float[257];
        SPPosition1 = new float[257];
        SPPosition2 = new float[257];
        SPPosition3 = new float[257];

        rapGTable4 = new float[16];
        rapGTable5 = new float[25];
        rapGTable6 = new float[36];
        rapGTable7 = new float[49];
        rapGTable8 = new float[64];
        rapGTable9 = new float[81];
        rapGTable10 = new float[100];


        return ReadSplineData();
    }
    /// <summary>
    /// 데이터 리소스에서 값을 읽어옵니다.
    /// </summary>
    /// <returns>성공 여부</returns>
    private bool ReadSplineData()
    {
        // If the resource is missing, the as cast gives null and reading bytes throws. If the data
        // is short, ReadBytes returns fewer bytes and BlockCopy throws. Otherwise the method
        // returns true.
        TextAsset tmpData = Resources.Load("SPLData") as TextAsset;
        MemoryStream m_fs = new MemoryStream(tmpData.bytes);
        BinaryReader br = new BinaryReader(m_fs);

        // 1028 bytes is 257 four-byte floats; the raw bytes are copied straight into float arrays
        // in the machine's byte order.
        byte[] bytearr = br.ReadBytes(1028);

        Buffer.BlockCopy(bytearr, 0, SPPosition0, 0, 1028);

        bytearr = br.ReadBytes(1028);
        Buffer.BlockCopy(bytearr, 0, SPPosition1, 0, 1028);
        bytearr = br.ReadBytes(1028);
        Buffer.BlockCopy(bytearr, 0, SPPosition2, 0, 1028);
        bytearr = br.ReadBytes(1028);
        Buffer.BlockCopy(bytearr, 0, SPPosition3, 0, 1028);

        // The matrices follow the four curves in order from 4×4 to 10×10. The 4×4 table is copied
        // one float at a time, which gives the same result as the single block copies used for the
        // others.
        bytearr = br.ReadBytes(16 * 1 * 4);
        for (int i = 0; i < 16; i++){
            Buffer.BlockCopy(bytearr, i * 4, rapGTable4, i * 4, 4);
        }

        bytearr = br.ReadBytes(25 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable5, 0, 25 * 4);
        bytearr = br.ReadBytes(36 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable6, 0, 36 * 4);
        bytearr = br.ReadBytes(49 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable7, 0, 49 * 4);

        bytearr = br.ReadBytes(64 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable8, 0, 64 * 4);

        bytearr = br.ReadBytes(81 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable9, 0, 81 * 4);
        bytearr = br.ReadBytes(100 * 1 * 4);
        Buffer.BlockCopy(bytearr, 0, rapGTable10, 0, 100 * 4);

        br.Close();
        m_fs.Close();
        return true;
    }



    /// <summary>
    /// Index 0 to 3 picks the curve of the same number; any other index returns null.
    /// </summary>
    public float[] GetPositionData(int pos)
    {
        switch (pos)
        {
            case 0:
                return SPPosition0;
            case 1:
                return SPPosition1;
            case 2:
                return SPPosition2;
            case 3:
                return SPPosition3;
        }
        return null;
    }


    /// <summary>
    /// Returns the dim × dim matrix for 4 to 10 waypoints and null for any other count.
    /// </summary>
    public float[] GetRapGTable(int dim)
    {
        switch (dim)
        {
            case 4:
                return rapGTable4;
            case 5:
                return rapGTable5;
            case 6:
                return rapGTable6;
            case 7:
                return rapGTable7;
            case 8:
                return rapGTable8;
            case 9:
                return rapGTable9;
            case 10:
                return rapGTable10;
        }
        return null;
    }

    /// <summary>	
    /// SplineData 클래스의 모든 public 필드들을 null 값으로 셋팅합니다.
    /// </summary>
    private void Clear()
    {

        // Drops every table reference; after this, the getters return null and Spline evaluation
        // would fail until Initialize runs again.
        this.SPPosition0 = null;
        this.SPPosition1 = null;
        this.SPPosition2 = null;
        this.SPPosition3 = null;

        this.rapGTable4 = null;
        this.rapGTable5 = null;
        this.rapGTable6 = null;
        this.rapGTable7 = null;
        this.rapGTable8 = null;
        this.rapGTable9 = null;
        this.rapGTable10 = null;
    }

    private void Update()
    {

    }
}
