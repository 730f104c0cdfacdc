/*
 * Evaluates a smooth path through 4 to 10 waypoints using weight tables from SplineData.
 * Initialize multiplies the waypoints by an inverse matrix to get control points. It pads the
 * control points at both ends and keeps the raw waypoints. A progress value from 0 to 1 then picks
 * a segment and blends four neighbouring control points with interpolated table weights. Before
 * the last segment, y and z come instead from the raw waypoints with a step-growth correction. z
 * is always scaled by the throw ratio. The result can then be rotated and offset, either by
 * explicit arguments or by stored settings.
 */
using UnityEngine;


public class Spline
{
    /// <summary>
    /// Always numPoints + 2: the waypoint count plus one padding point at each end.
    /// </summary>
    private int m_ctrlPoints;// 조절점 포인트
    private int m_OrigNumPoints; // 원래 포인트
    private Vector3[] m_Points; // 포인트 목록
    private Vector3[] m_OrigPoints; // 원래 포인트
    private float m_fRatio;   // 진행 비율
    /// <summary>
    /// Fractional progress within a segment is scaled by this to pick one of the 256 steps of the
    /// 257-entry weight tables.
    /// </summary>
    private const int SPL_WEIGHT = 256; // SPL_WEIGHT + 1 배율
    private bool bInitialize;

    private bool m_bApplyRotate = false;

    private Quaternion m_Rotation = Quaternion.identity;
    private Vector3 m_StartPos = Vector3.zero;

    private SplineData m_SplineData = null;

    /// <summary>
    /// Multiplies the final z of every evaluated point, so 1 leaves the path unchanged and 0.5
    /// halves the z reach.
    /// </summary>
    private float m_fThrowRatio = 1.0f;

    public Spline()
    {
        m_ctrlPoints = 0;
        m_Points = null;
        m_OrigPoints = null;
        m_Rotation = Quaternion.identity;
    }

    ~Spline()
    {
        m_Points = null;
        m_OrigPoints = null;
    }

    public void SetRatio(float fRatio)
    {
        m_fRatio = fRatio;
    }

    public float GetRatio()
    {
        return m_fRatio;
    }


    public void SetThrowRatio(float ratio)
    {
        m_fThrowRatio = ratio;
    }


    /// <summary>
    /// 웨이 포인트로 스플라인 조절점을 계산합니다.
    /// </summary>
    /// <param name="numPoints">웨이 포인트 개수. Between 4 and 10.</param>
    /// <param name="Points">웨이 포인트 배열. numPoints 이상의 길이.</param>
    /// <param name="spData">가중치 테이블 데이터</param>
    /// <returns>초기화 성공 여부 </returns>
    public bool Initialize(int numPoints, Vector3[] Points, SplineData spData)
    {
        // numPoints must be 4 to 10, because only those sizes have a table; any other size gets
        // null and throws on the first table read. Points needs at least numPoints entries. The
        // method has no other failure path and returns true.
        m_fRatio = 0f;

        m_ctrlPoints = numPoints + 2;
        m_OrigNumPoints = numPoints;
        m_Points = new Vector3[m_ctrlPoints];
        m_OrigPoints = new Vector3[numPoints];


        m_SplineData = spData;

        // 원래 포인트 복사
        for (int i = 0; i < numPoints; i++)
        {
            m_OrigPoints[i] = Points[i];
        }

        float[] rapG = m_SplineData.GetRapGTable(numPoints);

        int dim = numPoints;
        int half = numPoints;
        // The table is read as a numPoints×numPoints matrix. Because half equals dim, each of the
        // three branches reads row j against points 0 to numPoints-1. So m_Points[j+1] is row j
        // times the waypoints, and the middle branch is taken only at j = numPoints/2 for odd
        // counts.
        for (int j = 0; j < numPoints; j++)
        {
            int count;
            Vector3 tempVec = Vector3.zero;

            if (j < dim / 2)
            {
                for (count = 0; count < dim; count++)
                    tempVec += Points[count] * rapG[(j * dim) + count];
            }
            else if (j < (half - (dim / 2)))
            {
                for (count = 0; count < dim; count++)
                    tempVec += Points[j - (dim / 2) + count] * rapG[(dim * (dim / 2)) + count];
            }
            else
            {
                for (count = 0; count < dim; count++)
                    tempVec += Points[half - dim + count] * rapG[(dim * (dim - half + j)) + count];
            }

            m_Points[j + 1] = tempVec;
        }

        // Each padding point copies the control point two steps inward, so the first and last
        // segments have four neighbours.
        m_Points[0] = m_Points[2];
        m_Points[numPoints + 1] = m_Points[numPoints - 1];
        bInitialize = true;

        return true;
    }


    public void SetRotation(Quaternion rot)
    {
        m_Rotation = rot;
    }

    public Quaternion GetRotation()
    {
        return m_Rotation;
    }

    public void SetApplyRotate(bool bApply)
    {
        m_bApplyRotate = bApply;
    }

    public bool GetApplyRotate()
    {
        return m_bApplyRotate;
    }

    public void SetStartPos(Vector3 Pos)
    {
        m_StartPos = Pos;
    }

    // fDelta 는 0 ~ 1 까지만 쓴다
    // fDelta는 진행 비율이다. 예를 들어 0.5 면 진행 비율이 50% 라는 이야기. 즉 궤도 중간지점에 있다는 이야기다.
    private Vector3 FindSplinePoint(float fDelta)
    {
        // Returns the origin if Initialize has not run. With n waypoints there are n-1 segments.
        // For example, with n = 5 and fDelta 0.6, the code gives 2.4: segment 2, fraction 0.4,
        // weight step 102 and a remainder of about 0.4. The remainder blends table entries 102 and
        // 103. fDelta of 1 or more is pinned to the last segment with the weight taken fully from
        // entry 256.
        if (bInitialize == false)
            return Vector3.zero;

        int intRatio = 0;
        float subRatio = 0;
        float TempNum = 0;

        if (fDelta >= 1)
        {
            fDelta = 1;
            intRatio = m_ctrlPoints - 4;
            subRatio = 255;
            TempNum = 1;
        }
        else
        {
            TempNum = (m_ctrlPoints - 3) * fDelta;
            intRatio = (int)(TempNum);
            TempNum -= (intRatio);
            TempNum *= SPL_WEIGHT;
            subRatio = (int)TempNum;
            TempNum -= subRatio;
        }

        Vector3 P1 = m_Points[intRatio];
        Vector3 P2 = m_Points[intRatio + 1];
        Vector3 P3 = m_Points[intRatio + 2];
        Vector3 P4 = m_Points[intRatio + 3];

        // Each weight is linearly interpolated between neighbouring table entries. W3 goes with
        // the first of the four control points and W0 with the last.
        float W0, W1, W2, W3;
        W3 = m_SplineData.SPPosition3[(int)subRatio] + TempNum * (m_SplineData.SPPosition3[((int)subRatio) + 1] - m_SplineData.SPPosition3[((int)subRatio)]);
        W2 = m_SplineData.SPPosition2[(int)subRatio] + TempNum * (m_SplineData.SPPosition2[((int)subRatio) + 1] - m_SplineData.SPPosition2[((int)subRatio)]);
        W1 = m_SplineData.SPPosition1[(int)subRatio] + TempNum * (m_SplineData.SPPosition1[((int)subRatio) + 1] - m_SplineData.SPPosition1[((int)subRatio)]);
        W0 = m_SplineData.SPPosition0[(int)subRatio] + TempNum * (m_SplineData.SPPosition0[((int)subRatio) + 1] - m_SplineData.SPPosition0[((int)subRatio)]);

        Vector3 onPoint = P1 * W3;

        onPoint += P2 * W2;
        onPoint += P3 * W1;
        onPoint += P4 * W0;


        // Away from the final segments, y and z are replaced by a correction that adjusts each
        // step by how much the next step grows relative to the current one. When two waypoints
        // share the same y or z, the correction for that axis is zero.
        if (intRatio < m_OrigNumPoints - 2)
        {
            // Continuing n = 5 and fDelta 0.6: ratio is 2.4 - 2 = 0.4, and z uses waypoints 2, 3
            // and 4. With z values 20, 30, 40 the growth term is 0 and z is 24. With z values 20,
            // 30, 50 the growth term is 1 and z is 20 + 4 × 0.7 = 22.8.
            float windG = 0.0f;
            float ratio = fDelta * (m_OrigNumPoints - 1) - intRatio;
            windG = (m_OrigPoints[intRatio + 1].z == m_OrigPoints[intRatio].z) ? 0.0f : (m_OrigPoints[intRatio + 2].z - m_OrigPoints[intRatio + 1].z) / (m_OrigPoints[intRatio + 1].z - m_OrigPoints[intRatio].z) - 1;

            onPoint.z = m_OrigPoints[intRatio].z + ratio * (m_OrigPoints[intRatio + 1].z - m_OrigPoints[intRatio].z) * (1 - windG * .5f * (1 - ratio));
            
            windG = (m_OrigPoints[intRatio + 1].y == m_OrigPoints[intRatio].y) ? 0.0f : (m_OrigPoints[intRatio + 2].y - m_OrigPoints[intRatio + 1].y) / (m_OrigPoints[intRatio + 1].y - m_OrigPoints[intRatio].y) - 1;

            onPoint.y = m_OrigPoints[intRatio].y + ratio * (m_OrigPoints[intRatio + 1].y - m_OrigPoints[intRatio].y) * (1 - windG * .5f * (1 - ratio));            
        }

        // Applied after the correction, so it affects every segment including the last.
        onPoint.z *= m_fThrowRatio;

        return onPoint;
    }

    /// <summary>
    /// Rotates the local spline point and then offsets it by the given arguments, ignoring the
    /// stored rotation, start position and apply flag.
    /// </summary>
    public Vector3 FindPosition(Quaternion rot, Vector3 startPos, float fDelta)
    {
        Vector3 pos = FindSplinePoint(fDelta);

        pos = rot * pos;
        pos += startPos;

        return pos;
    }


    /// <summary>
    /// Uses the stored rotation and start position only when SetApplyRotate(true) was called;
    /// otherwise it returns the local point, the same as FindABSPosition.
    /// </summary>
    public Vector3 FindPosition(float fDelta)
    {
        Vector3 pos = FindSplinePoint(fDelta);
        if (m_bApplyRotate)
        {
            pos = m_Rotation * pos;
            pos += m_StartPos;
        }
        return pos;
    }

    public Vector3 FindABSPosition(float fDelta)
    {
        Vector3 pos = FindSplinePoint(fDelta);
        return pos;
    }



    /// <summary>
    /// Draws the Gizmos lines in the editor - Useful for visualizing the spline.
    /// </summary>
    public void OnDrawGizmos()
    {
        // Draws about 100 straight red pieces from fDelta 0 up to just below 1 through
        // FindPosition, so the stored rotation setting applies.
        Gizmos.color = Color.red;
        Vector3 prevPos = FindPosition(0);
        Vector3 newPos = Vector3.zero;

        float start = 0f;
        float end = 1.0f;
        for (float t = start; t < end; t += 0.01f)
        {
            newPos = FindPosition(t);
            Gizmos.DrawLine(prevPos, newPos);
            prevPos = newPos;
        }
    }

}
