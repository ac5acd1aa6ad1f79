/*
 * One tile of a diagonal road built from pooled blocks. SetObject and SetObjectPattern place a
 * tile next to the previous tile's stored position, using a fixed step chosen by the previous and
 * current directions. They rotate it and show either one of three normal blocks at random or one
 * control block set off by a small offset. Move nudges the control block one step per call, and
 * when the block lands on the tile's stored position the tile becomes a normal one; AutoMove snaps
 * it there at once. Init and Release hide the tile for reuse.
 */
using UnityEngine;

public class Object_Road : MonoBehaviour
{
    [Tooltip("자기자신 오브젝트")]
    public GameObject m_Object;

    [Tooltip("방향")]
    public EnumKind.RoadDirect m_RoadDirect= EnumKind.RoadDirect.NONE ;

    [Tooltip("조작 오브젝트 플래그")]
    public bool m_isControl = false;

    [Tooltip("블럭 인덱스")]
    public int m_Index = 0;

    [Tooltip("트리거용 박스컬라이더")]
    public BoxCollider m_Colider = null;

    /// <summary>
    /// Three variants each; BlockActiveOnOff uses the same index in both arrays, so m_ControlBlock
    /// needs at least as many entries as m_NormalBlock.
    /// </summary>
    [Tooltip("일반 길 블럭")]
    public GameObject[] m_NormalBlock = new GameObject[3];

    [Tooltip("조작 길 블럭")]
    public GameObject[] m_ControlBlock = new GameObject[3];

    [Tooltip("사다리 오브젝트")]
    public GameObject m_LadderObj;

    [Tooltip("블럭 이펙트")]
    public GameObject m_Effect;

    [Tooltip("사다리 사운드")]
    public AudioSource m_LadderSound;

    [Tooltip("블럭 맞출시 사운드")]
    public AudioSource m_ControlSound;

    /// <summary>
    /// Which control block is live; chosen in BlockActiveOnOff and used by Move, ObjectOff and
    /// AutoMove.
    /// </summary>
    private int m_ControlIndex = 0;

    [Tooltip("피버마지막 블럭인지")]
    public bool m_FeverLastTarget = false;

    [Tooltip("현재 블럭이 점수를 올린 블럭인지")]
    public bool m_isScore = false;

    /// <summary>
    /// Previous tile in the chain; SetPos and BlockActiveOnOff read its direction and stored
    /// position, so it must be set before a later tile is placed.
    /// </summary>
    private Object_Road m_BeforeObj = null;

    // 미리지정해둔 자기자신 위치
    private Vector3 m_NormalPos = new Vector3(0.0f, 0.0f, 0.0f);

    // 회전값
    Vector3 RIGHTROTATION = new Vector3(0.0f, 315.0f, 0.0f);
    /// <summary>
    /// LEFT tiles face 45 degrees; every other direction, NONE included, faces 315 degrees.
    /// </summary>
    Vector3 LEFTROTATION = new Vector3(0.0f, 45.0f, 0.0f);

    // 노멀용 이동 텀값
    Vector3 RIGHT_RIGHT_TERM = new Vector3(1.4f, 0.0f, -1.4f);
    /// <summary>
    /// Names read previous direction, then current direction, and each step is added to the
    /// previous tile's x and z. Example: previous tile at (0,0,0) facing RIGHT and current LEFT
    /// gives (2.1, 0, -1.4).
    /// </summary>
    Vector3 RIGHT_LEFT_TERM = new Vector3(2.1f, 0.0f, -1.4f);
    Vector3 LEFT_RIGHT_TERM = new Vector3(-2.1f, 0.0f, -1.4f);
    Vector3 LEFT_LEFT_TERM = new Vector3(-1.4f, 0.0f, -1.4f);


    // 조작용 이동 텀값
    Vector3 CONTROL_RIGHT_RIGHT_TERM= new Vector3(0.7f, 0.0f, 0.7f);
    /// <summary>
    /// Control offsets are 0.7 on both x and z. ControlObjPosAdd adds one when the block spawns and
    /// Move adds one per call, so the input that matches the opposite offset brings the block back.
    /// </summary>
    Vector3 CONTROL_RIGHT_LEFT_TERM = new Vector3(-0.7f, 0.0f, -0.7f);
    Vector3 CONTROL_LEFT_RIGHT_TERM = new Vector3(0.7f, 0.0f, -0.7f);
    Vector3 CONTROL_LEFT_LEFT_TERM = new Vector3(-0.7f, 0.0f, 0.7f);

    //블럭초기화
    public void Init()
    {
        // m_Object is pointed at this GameObject here, so Init must run before SetObject positions
        // or shows anything.
        m_Object = gameObject;
        m_RoadDirect = EnumKind.RoadDirect.NONE;
        m_Object.SetActive(false);
        m_isScore = false;
    }

    // 블럭 생성시 셋팅
    public void SetObject(int count_, EnumKind.RoadDirect edirect_, Object_Road beforeobj_, int index_, bool iscontrol_)
    {
        // Direction, control flag, index and previous tile are assigned first because SetPos and
        // BlockActiveOnOff read them.
        m_RoadDirect = edirect_;
        m_isControl = iscontrol_;
        m_Index = index_;
        m_BeforeObj = beforeobj_;
         //생성포지션 설정
        m_Object.transform.localPosition = (count_ == 0) ? new Vector3(0.0f, 0.0f,0.0f) : SetPos();

        // 방향에 따른 회전값 설정
        m_Object.transform.localEulerAngles = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? LEFTROTATION : RIGHTROTATION;

        // 일반길, 조작길에 맞춰 블럭생성
        BlockActiveOnOff(m_isControl);

        m_Object.gameObject.SetActive(true);

        // 트리거 박스컬라이디 위치 조정
        m_Colider.transform.localPosition = (edirect_ == EnumKind.RoadDirect.RIGHT) 
            ? new Vector3(-0.6f, 1.1f, -0.6f) : new Vector3(0.6f, 1.1f, -0.6f);

        // The effect shows only on normal tiles; Move and AutoMove turn it on once a control tile
        // is completed.
        m_Effect.SetActive(!iscontrol_);
    }

    /// <summary>
    /// Same steps as SetObject, except that the first tile starts at (-5,0,5) and later tiles are
    /// placed by SetPosPattern from the passed previous tile.
    /// </summary>
    public void SetObjectPattern(int count_, EnumKind.RoadDirect edirect_, Object_Road beforeobj_, int index_, bool iscontrol_,EnumKind.PatternBlock controldirect_)
    {
        m_RoadDirect = edirect_;
        m_isControl = iscontrol_;
        m_Index = index_;
        m_BeforeObj = beforeobj_;

        //생성포지션 설정
        m_Object.transform.localPosition = (count_ == 0) ? new Vector3(-5.0f, 0.0f, 5.0f) : SetPosPattern(beforeobj_,controldirect_);
        // The first block stores its start as well, so the next block builds on it via GetPosition.
        m_NormalPos = m_Object.transform.localPosition;

        // 방향에 따른 회전값 설정
        m_Object.transform.localEulerAngles = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? LEFTROTATION : RIGHTROTATION;

        // 일반길, 조작길에 맞춰 블럭생성
        BlockActiveOnOff(m_isControl);

        m_Object.gameObject.SetActive(true);

        // 트리거 박스컬라이디 위치 조정
        m_Colider.transform.localPosition = (edirect_ == EnumKind.RoadDirect.RIGHT)
            ? new Vector3(-0.6f, 1.1f, -0.6f) : new Vector3(0.6f, 1.1f, -0.6f);

        m_Effect.SetActive(!iscontrol_);
    }

    // 블럭 포지션 값 설정 함수
    Vector3 SetPos()
    {
        Vector3 retpos =Vector3.zero;
        Vector3 addpos = Vector3.zero;

        // If the previous direction is NONE, no case matches, addpos stays zero and the tile lands
        // on the previous tile's position.
        switch (m_BeforeObj.m_RoadDirect)
        {
            //길 이전 방향이 왼쪽일때
            case EnumKind.RoadDirect.LEFT:

                //길 이전 방향이 왼쪽에서 왼쪽으로 이동하면
                //길 이전 방향이 왼쪽에서 오른쪽으로 이동하면
                addpos = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? LEFT_LEFT_TERM : LEFT_RIGHT_TERM;
                break;

            //길 이전 방향이 오른쪽일때
            case EnumKind.RoadDirect.RIGHT:

                //길 이전 방향이 오른쪽에서 왼쪽으로 이동하면
                //길 이전 방향이 오른쪽에서 오른쪽으로 이동하면
                addpos = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? RIGHT_LEFT_TERM : RIGHT_RIGHT_TERM;
                
                break;
        }

        // 길 위치에 텀 공식 적용
        retpos.x = m_BeforeObj.GetPosition().x + addpos.x;
        // Height is flattened to 0 whatever the previous tile stored.
        retpos.y = 0.0f;
        retpos.z = m_BeforeObj.GetPosition().z + addpos.z;

        // Stored so the next tile's SetPos, Move's arrival test and AutoMove all use this
        // position.
        m_NormalPos = retpos;
        return retpos;
    }

    /// <summary>
    /// Same step table as SetPos, but direction and position come from the passed tile instead of
    /// m_BeforeObj.
    /// </summary>
    Vector3 SetPosPattern(Object_Road beforeobj_,EnumKind.PatternBlock controldirect_)
    {
        Vector3 retpos = Vector3.zero;
        Vector3 addpos = Vector3.zero;

        switch (beforeobj_.m_RoadDirect)
        {
            //길 이전 방향이 왼쪽일때
            case EnumKind.RoadDirect.LEFT:

                //길 이전 방향이 왼쪽에서 왼쪽으로 이동하면
                //길 이전 방향이 왼쪽에서 오른쪽으로 이동하면
                addpos = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? LEFT_LEFT_TERM : LEFT_RIGHT_TERM;
                break;

            //길 이전 방향이 오른쪽일때
            case EnumKind.RoadDirect.RIGHT:

                //길 이전 방향이 오른쪽에서 왼쪽으로 이동하면
                //길 이전 방향이 오른쪽에서 오른쪽으로 이동하면
                addpos = (m_RoadDirect == EnumKind.RoadDirect.LEFT) ? RIGHT_LEFT_TERM : RIGHT_RIGHT_TERM;
                break;
        }

        // 길 위치에 텀 공식 적용
        retpos.x = beforeobj_.GetPosition().x + addpos.x;
        retpos.y = 0.0f;
        retpos.z = beforeobj_.GetPosition().z + addpos.z;

        m_NormalPos = retpos;
        return retpos;
    }

    // 블럭 이동함수
    public bool Move(EnumKind.CBlockNormalize normalize_)
    {
        // Picks one control offset per call from tile direction and input: on a LEFT tile a LEFT
        // input adds (-0.7,0,0.7) and any other input adds (0.7,0,-0.7); on a NONE tile nothing
        // moves.
        Vector3 speed= Vector3.zero;

        // 조작블럭 4방향에 맞게 이동설정
        switch (m_RoadDirect)
        {
            case EnumKind.RoadDirect.LEFT:
                if (normalize_ == EnumKind.CBlockNormalize.LEFT)
                {
                    speed = CONTROL_LEFT_LEFT_TERM;
                }
                else
                {
                    speed = CONTROL_LEFT_RIGHT_TERM;
                }
                break;
            case EnumKind.RoadDirect.RIGHT:
                if (normalize_ == EnumKind.CBlockNormalize.LEFT)
                {
                    speed = CONTROL_RIGHT_LEFT_TERM;
                }
                else
                {
                    speed = CONTROL_RIGHT_RIGHT_TERM;
                }
                break;
        }

        // 이동량 적용
        m_ControlBlock[m_ControlIndex].transform.position += speed;

        
        // Unity's Vector3 == allows a tolerance of about 1e-5. Example: a LEFT tile whose block
        // spawned at m_NormalPos + (-0.7,0,0.7) arrives after one non-LEFT Move, while a LEFT Move
        // pushes it further off and returns false.
        if (m_ControlBlock[m_ControlIndex].transform.position == m_NormalPos)
        {
            ControlSoundPlay();

            // Shows a freshly chosen random normal block, hides every control block and marks the
            // tile normal, so later Move calls are no longer needed.
            BlockActiveOnOff(false);
            m_isControl = false;
            m_Effect.SetActive(!m_isControl);
            return true;
        }
        else
        {
            return false;
        }
    }

    //플레이어와의 이동관계를 비교하기 위한 함수
    bool MoveFlag(EnumKind.CBlockNormalize normalize_)
    {

        // True only for the two diagonal inputs that follow the tile's direction: R_DOWN or L_UP
        // on LEFT, R_UP or L_DOWN on RIGHT; a NONE tile always gives false.
        switch (m_RoadDirect)
        {
            case EnumKind.RoadDirect.LEFT:

                if (normalize_ == EnumKind.CBlockNormalize.R_DOWN || normalize_== EnumKind.CBlockNormalize.L_UP)
                {
                    return true;
                }

                break;
            case EnumKind.RoadDirect.RIGHT:

                if (normalize_ == EnumKind.CBlockNormalize.R_UP || normalize_ == EnumKind.CBlockNormalize.L_DOWN)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns the position saved during placement rather than reading the transform.
    /// </summary>
    public Vector3 GetPosition()
    {
        return m_NormalPos;
    }

    /// <summary>
    /// Keeps only the stored y: x becomes 1.4 on RIGHT and 2.1 on LEFT (NONE keeps the stored x),
    /// and z is always -1.4.
    /// </summary>
    public Vector3 GetCharacterPostion()
    {
        Vector3 retvec= m_NormalPos;

        switch (m_RoadDirect)
        {
            case EnumKind.RoadDirect.RIGHT:

                retvec.x = 1.4f;

                break;
            case EnumKind.RoadDirect.LEFT:

                retvec.x = 2.1f;

                break;
        }

        retvec.z = -1.4f;

        return retvec;
    }

    //조작블럭의 방향을 셋팅하는 함수
    Vector3 ControlObjPosAdd(EnumKind.RoadDirect beforedirect_, Vector3 pos_)
    {
        // Rolls 0 to 100 against ControlDirectionalPercent: at or under it picks LEFT, above it
        // RIGHT, except that on a turn the previous direction wins. Example: previous RIGHT,
        // current LEFT, roll 30 with percent 50 gives RIGHT, so the block starts at pos_ +
        // CONTROL_LEFT_RIGHT_TERM.
        float ret = Random.Range(0.0f, 100.0f);

        EnumKind.RoadDirect retdirect = (ret <= DataManager.GetInstance.m_GameData.ControlDirectionalPercent)
            ? (beforedirect_ == EnumKind.RoadDirect.RIGHT && m_RoadDirect == EnumKind.RoadDirect.LEFT) ? EnumKind.RoadDirect.RIGHT : EnumKind.RoadDirect.LEFT
            : (beforedirect_ == EnumKind.RoadDirect.LEFT && m_RoadDirect == EnumKind.RoadDirect.RIGHT) ? EnumKind.RoadDirect.LEFT : EnumKind.RoadDirect.RIGHT;

        switch (m_RoadDirect)
        {
            case EnumKind.RoadDirect.LEFT:

                pos_ = (retdirect == EnumKind.RoadDirect.LEFT) ? pos_ + CONTROL_LEFT_LEFT_TERM : pos_ + CONTROL_LEFT_RIGHT_TERM;

                break;

            case EnumKind.RoadDirect.RIGHT:

                pos_ = (retdirect == EnumKind.RoadDirect.LEFT) ? pos_ + CONTROL_RIGHT_LEFT_TERM : pos_ + CONTROL_RIGHT_RIGHT_TERM;

                break;
        }

        return pos_;
    }

    //조작블럭의 방향을 셋팅하는 함수
    Vector3 ControlObjPosAddPattern(EnumKind.RoadDirect beforedirect_, Vector3 pos_,EnumKind.RoadDirect direct_)
    {

        // Same offset table as ControlObjPosAdd, but the side is given by direct_ instead of a
        // random roll.
        switch (m_RoadDirect)
        {
            case EnumKind.RoadDirect.LEFT:

                pos_ = (direct_ == EnumKind.RoadDirect.LEFT) ? pos_ + CONTROL_LEFT_LEFT_TERM : pos_ + CONTROL_LEFT_RIGHT_TERM;

                break;

            case EnumKind.RoadDirect.RIGHT:

                pos_ = (direct_ == EnumKind.RoadDirect.LEFT) ? pos_ + CONTROL_RIGHT_LEFT_TERM : pos_ + CONTROL_RIGHT_RIGHT_TERM;

                break;
        }

        return pos_;
    }

    //블럭오브젝트를 조작블럭과 일반블럭을 활성화,비활성화시키는 함수
    void BlockActiveOnOff(bool isControl_)
    {
        // In both branches one random index from 0 to 2 (the integer Random.Range excludes its
        // upper bound) picks which of the three variants is shown.
        bool isControl = true;

        // 일반길에서 세개의 블럭을 셋팅하기위한 인덱스
        int ret = Random.Range(0, 3);

        //조작길이 아닌 경우
        if (isControl_ == false)
        {
            // 생성될 index이외의 블럭은 비활성화, index의 블럭은 활성화
            for (int i = 0; i < m_NormalBlock.Length; i++)
            {
                // The chosen normal block also gets its collider turned on and the other two lose
                // theirs; all control blocks are hidden.
                if (i == ret)
                {
                    m_NormalBlock[i].SetActive(true);
                    m_NormalBlock[i].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    m_NormalBlock[i].SetActive(false);
                    m_NormalBlock[i].GetComponent<BoxCollider>().enabled = false;
                }
                m_ControlBlock[i].SetActive(false);
            }
        }
        // 조작길인 경우
        else if (isControl_ == isControl)
        {
            //생성될 index이외의 블럭은 비활성화, index의 블럭은 활성화
            for (int i = 0; i < m_NormalBlock.Length; i++)
            {
                if (i == ret)
                {
                    // Only the chosen control block is shown, set one control offset away from the
                    // tile's localPosition using the previous tile's direction. All normal blocks
                    // and their colliders are off until the tile is completed.
                    m_ControlIndex = ret;
                    m_ControlBlock[i].SetActive(true);
                    m_ControlBlock[i].transform.position = ControlObjPosAdd(m_BeforeObj.m_RoadDirect,m_Object.transform.localPosition);
                }
                else
                {
                    m_ControlBlock[i].SetActive(false);
                }
                m_NormalBlock[i].SetActive(false);
                m_NormalBlock[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        // 사다리블럭은 무조건 비활성화
        m_LadderObj.SetActive(false);
    }
    // 조작블럭만 비활성화하는 함수
    public void ObjectOff()
    {
        // Hides only the live control block; the tile stays active and m_isControl keeps its
        // value.
        m_ControlBlock[m_ControlIndex].SetActive(false);
    }

    //플레이어의 y값이 변했을때 조작블럭의 위치가 완성위치로 강제로 옮기는 함수
    public void AutoMove()
    {
        // 위치를 완성위치로 옮기고 블럭셋팅
        m_ControlBlock[m_ControlIndex].transform.position = m_NormalPos;
        // Same completion steps as a successful Move, but without the sound and without needing
        // the block to arrive.
        BlockActiveOnOff(false);
        m_isControl = false;
        m_Effect.SetActive(!m_isControl);
    }

    //일반블럭 비활성화
    public void Release()
    {
        // 블럭 셋팅변수 초기화
        m_isControl = false;
        // Resets the control index and fever flag before hiding; unlike Init, direction and
        // m_isScore are kept.
        m_ControlIndex = 0;
        m_FeverLastTarget = false;

        // 블럭오브젝트 비활성화
        m_Object.SetActive(false);
    }

    public void PlayLadderSound()
    {
        // Both sounds play only while DataManager's sound setting is on.
        if (DataManager.GetInstance.m_IsSound)
            m_LadderSound.Play();
    }

    public void ControlSoundPlay()
    {
        if (DataManager.GetInstance.m_IsSound)
            m_ControlSound.Play();
    }
}
