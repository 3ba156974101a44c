/*
 * Runs a horizontal cover-flow scroll view that keeps a small pool of sprites (shuttles) and
 * recycles them as the content scrolls, asking the adapter to run its out and in coroutines as
 * each one changes data. SetAdapter links an adapter whose change callback is
 * NotifyDataSetChanged, which rebuilds the pool one _fCellWidth apart and sets the scrollable
 * width. Each Update first advances any SetPosition move, then, while scrolling, wraps shuttles
 * that cross _fLimitLeft or _fLimitRight to the far end of the pool and scales the one near
 * _fCenter. Once scrolling stops, it nudges the last centred shuttle to world x 0. InitLimitLine
 * must run before the limits and cell widths hold usable values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class T3CoverFlowHorizon : T3ScrollViewHorizon
{
    #region Member variable
    // 이동 방향
    private enum MOVE
    {
        NONE,
        LEFT,
        RIGHT,
    }

    // Cell, Shuttle 결합 클래스
    class Shuttle
    {
        /// <summary>
        /// iIdx is the shuttle's fixed slot in the pool; iPosition is the data index it shows,
        /// which moves by getShuttleCount() each time the shuttle wraps.
        /// </summary>
        public int iIdx;
        public int iPosition;
        /// <summary>
        /// NONE while the shuttle is shown; after a wrap it records the side it was moved to (RIGHT
        /// after leaving on the left) until getShuttleIn runs again.
        /// </summary>
        public MOVE eSide = MOVE.NONE;
        public exSprite sprite = null;
    }

    T3BaseShuttleAdapter _Adapter = null;

    /// <summary>
    /// _fCellWidth is the spacing between shuttles; _fLimitLeft and _fLimitRight are world x lines
    /// past which a shuttle wraps. InitLimitLine sets all three.
    /// </summary>
    float _fCellWidth = 0.0f;
    float _fLimitLeft = 0.0f;
    float _fLimitRight = 0.0f;

    /// <summary>
    /// World x of the centre band; a shuttle within _fCenter ± _fCellHalfWidth gets the cover-flow
    /// scale.
    /// </summary>
    public int _fCenter;

    float _fCellHalfWidth = 0.0f;

    /// <summary>
    /// Base shuttle scale; NotifyDataSetChanged overwrites it with the x of the adapter's default
    /// scale.
    /// </summary>
    float WIDTH_SCALE = 0.5f;

    List<Shuttle> _listShuttle = new List<Shuttle>();

    /// <summary>
    /// SetPosition move state: _fMoveToPos is the target local x, and the sign of _fMoveByPos picks
    /// the direction while its size sets the per-frame speed.
    /// </summary>
    bool _bMoveByPos = false;
    float _fMoveByPos = 0f;
    float _fMoveToPos = 0f;
    public float _fCellWidthTail;

    /// <summary>
    /// Padding before the first and after the last cell so either can reach the screen centre; both
    /// are half the screen width minus _fCellHalfWidth.
    /// </summary>
    public float _fAddHead;
    public float _fAddTail;

    /// <summary>
    /// When true, Update stops after base.Update, freezing moves, wrapping and snapping.
    /// </summary>
    bool _bPrevent = false;

    // 이전위치 스프라이트를 스크롤해서 지나간 스프라이트 중에서 센터에 걸린것을 찾는다.
    Shuttle _shuttleLast = null;
    #endregion

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (_bPrevent)
            return;

        #region  moveByPos
        if (_bMoveByPos)
        {
            // Caps each frame's step at 45% of a shuttle width, e.g. 90 for a width of 200.
            float width = _Adapter.getShuttleWidth() * 0.5f * 0.9f;

            // The step scales with the fixed _fMoveByPos, not the remaining distance, so speed
            // stays constant: 330 at 60 fps gives 330 / 60 * 10 = 55 per frame.
            float move = Mathf.Clamp(_fMoveByPos * Time.deltaTime * 10, -width, width);
            // Negative _fMoveByPos raises x toward the target and Min stops an overshoot; _bScroll
            // stays set while moving so the wrap loop below runs.
            if (0 > _fMoveByPos)
            {
                _vec3Temp.Set(Mathf.Min(_fMoveToPos, _goScroll.transform.localPosition.x - move),
                             _goScroll.transform.localPosition.y,
                             _goScroll.transform.localPosition.z);
                _goScroll.transform.localPosition = _vec3Temp;

                if (_fMoveToPos <= _goScroll.transform.localPosition.x)
                {
                    _bMoveByPos = false;
                }
                else
                {
                    _bScroll = true;
                }
            }
            else if (0 < _fMoveByPos)
            {
                _goScroll.transform.localPosition = new Vector3(Mathf.Max(_fMoveToPos, _goScroll.transform.localPosition.x - move),
                            _goScroll.transform.localPosition.y,
                            _goScroll.transform.localPosition.z);
                // The finish test compares truncated ints, so the move ends once the integer parts
                // meet.
                if ((int)_fMoveToPos >= (int)_goScroll.transform.localPosition.x)
                {
                    _bMoveByPos = false;
                }
                else
                {
                    _bScroll = true;
                }
            }
            else
            {
                _bMoveByPos = false;
            }

            // Keeps the base view's accumulated drag offset in step with the programmatic move.
            _fTotalDeltaX = _goScroll.transform.localPosition.x;
        }
        #endregion

        // 크기가 변한 경우에 갱신
        if (_vec3PositionLast != transform.position)
        {
            // A change of the view's world position recomputes the limit lines and forces a layout
            // pass, cancelling inertia.
            _vec3PositionLast = transform.position;

            InitLimitLine();

            _bScroll = true;
            _bInertiaScroll = false;
        }

        // 스크롤바 이동중이면 이동 적용.
        if (_bScrollBarMoving)
        {
            // Maps the scrollbar ratio onto the overflow width: _fScrollWidthSum 1500, width 800
            // and ratio 0.5 put the content 350 right of the view. The flag is cleared so each
            // scrollbar change applies once.
            _vec3Temp.Set(
                transform.position.x + (_fScrollWidthSum - width) * _fScrollBarRatio,
                transform.position.y,
                transform.position.z);

            _goScroll.transform.position = _vec3Temp;

            _bScrollBarMoving = false;
        }

        #region 스크롤 또는 관성 스크롤 중일경우
        // While dragging or coasting, every shuttle is checked each frame; a wrap moves it by the
        // pool's span, _fCellWidth times getShuttleCount(), e.g. 110 * 7 = 770.
        if (_bInertiaScroll || _bScroll)
        {
            // Shuttle 하나의 이동 옵셋 거리
            float fOffset = _fCellWidth * _Adapter.getShuttleCount();

            // 각 Shuttle 이동
            for (int i = 0; i < _listShuttle.Count; i++)
            {
                Shuttle shuttle = _listShuttle[i];

                // Shuttle 우선 이동
                bool bLeft = (shuttle.sprite.transform.position.x <= _fLimitLeft) ? true : false;
                bool bRight = (shuttle.sprite.transform.position.x >= _fLimitRight) ? true : false;

                // 조건에 의해 이동
                if (bLeft || bRight)
                {
                    // A shuttle past the left line goes to the right end and takes the data index
                    // getShuttleCount() higher; getShuttleOut starts only on the first exit, while
                    // eSide is still NONE.
                    if (bLeft)
                    {
                        if (MOVE.NONE == shuttle.eSide)
                        {
                            shuttle.eSide = MOVE.RIGHT;

                            StartCoroutine(_Adapter.getShuttleOut(shuttle.sprite, shuttle.iIdx, shuttle.iPosition));
                        }

                        shuttle.iPosition += _Adapter.getShuttleCount();

                        shuttle.sprite.transform.localPosition = new Vector3(
                            shuttle.sprite.transform.localPosition.x + fOffset,
                            shuttle.sprite.transform.localPosition.y,
                            shuttle.sprite.transform.localPosition.z);
                    }
                    else if (bRight)
                    {
                        // Mirror case: past the right line the shuttle goes to the left end and
                        // its data index drops by getShuttleCount().
                        if (MOVE.NONE == shuttle.eSide)
                        {
                            shuttle.eSide = MOVE.LEFT;

                            StartCoroutine(_Adapter.getShuttleOut(shuttle.sprite, shuttle.iIdx, shuttle.iPosition));
                        }

                        shuttle.iPosition -= _Adapter.getShuttleCount();

                        shuttle.sprite.transform.localPosition = new Vector3(
                            shuttle.sprite.transform.localPosition.x - fOffset,
                            shuttle.sprite.transform.localPosition.y,
                            shuttle.sprite.transform.localPosition.z);
                    }
                }
                else
                {
                    // A wrapped shuttle gets getShuttleIn only once its iPosition lies in [0,
                    // getCount()); beyond either end it stays marked as out and is not scaled.
                    if (MOVE.NONE != shuttle.eSide)
                    {
                        if (0 <= shuttle.iPosition && shuttle.iPosition < _Adapter.getCount())
                        {
                            shuttle.eSide = MOVE.NONE;

                            StartCoroutine(_Adapter.getShuttleIn(shuttle.sprite, shuttle.iIdx, shuttle.iPosition));
                        }
                    }
                    else
                    {
                        #region 스케일 조정
                        // 센터일 조건.
                        if (shuttle.sprite.transform.position.x < _fCenter + _fCellHalfWidth &&
                            shuttle.sprite.transform.position.x > _fCenter - _fCellHalfWidth)
                        {                    
                            // The shuttle last seen in the centre band becomes the snap target
                            // once scrolling stops.
                            ShuttleScale(shuttle);
                            _shuttleLast = shuttle;
                        }
                        else
                        {
                            // 무대포로 설정.
                            shuttle.sprite.transform.localScale = _Adapter.getScaleDefault();

                            // Outside the band, scale returns to default and z to 0, undoing
                            // ShuttleScale's depth offset.
                            _vec3Temp.Set(shuttle.sprite.transform.localPosition.x, shuttle.sprite.transform.localPosition.y, 0);
                            shuttle.sprite.transform.localPosition = _vec3Temp;
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion
        #region 센터 찾기
        else
        {
            if (null == _shuttleLast)
                return;

            // If the view has drifted more than half its width from world x 0, the pool is rebuilt
            // instead of snapped.
            if (!((-width * 0.5f <= transform.position.x) &&
                    (width * 0.5f >= transform.position.x)))
            {
                _shuttleLast = null;

                NotifyDataSetChanged();

                return;
            }

            Transform scroll = _goScroll.transform;
            // Snap speed is 4% of _fCellHalfWidth per frame, e.g. 2.4 for a half width of 60.
            float moveValue = _fCellHalfWidth * 0.04f;

            // Moves the content so the shuttle's world x heads to 0; an overshoot past 0 is
            // corrected by the shuttle's remaining x so it lands exactly on 0. At x 0 neither
            // branch runs and snapping ends.
            if (0 < _shuttleLast.sprite.transform.position.x)
            {
                _vec3Temp.Set(scroll.position.x - moveValue, scroll.position.y, scroll.position.z);
                scroll.position = _vec3Temp;

                if (0 > _shuttleLast.sprite.transform.position.x)
                {
                    _vec3Temp.Set(scroll.position.x - _shuttleLast.sprite.transform.position.x, scroll.position.y, scroll.position.z);
                    scroll.position = _vec3Temp;
                }

                ShuttleScale(_shuttleLast);
            }
            else if (0 > _shuttleLast.sprite.transform.position.x)
            {
                _vec3Temp.Set(scroll.position.x + moveValue, scroll.position.y, scroll.position.z);
                scroll.position = _vec3Temp;

                if (0 < _shuttleLast.sprite.transform.position.x)
                {
                    _vec3Temp.Set(scroll.position.x - _shuttleLast.sprite.transform.position.x, scroll.position.y, scroll.position.z);
                    scroll.position = _vec3Temp;
                }

                ShuttleScale(_shuttleLast);
            }
        }
        #endregion
    }

    // 스크롤 초기화
    public void StopScroll()
    {
        // With both flags off, the next Update takes the centre-snap branch.
        _bInertiaScroll = false;
        _bScroll = false;
    }

    public void ScrollPrevent(bool bPrevent)
    {
        // Any pending SetPosition move is also dropped, so it does not resume when prevention is
        // lifted.
        _bPrevent = bPrevent;
        _bMoveByPos = false;
    }

    #region 공용 함수
    public void SetAdapter(T3BaseShuttleAdapter adapter)
    {
        // NotifyDataSetChanged becomes the adapter's change callback; the pool is built only when
        // it runs, not here.
        AddListener();

        _Adapter = adapter;
        _Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
        adapter.SetScrollView(this);
    }

    void ShuttleScale(Shuttle shuttle)
    {
        // Maps distance from the centre onto a sine with one shuttle width per period and adds
        // only its positive part, capped at 30% of WIDTH_SCALE. With _fCenter 0, width 200 and no
        // tail, _fCellWidth is 100; at x 0, pos is 50, angle π/2, sine 1 clamps to 0.15, scale
        // 0.65; at x 50 the scale is 0.5.
        float pos = _fCenter + (_fCellWidth + _fCellWidthTail) * 0.5f - shuttle.sprite.transform.position.x;

        float radian = (pos / _Adapter.getShuttleWidth()) * 2 * Mathf.PI;

        float sine = Mathf.Sin(radian);

        // 크기 너무 크지 않는 범위.
        float scale = WIDTH_SCALE + Mathf.Clamp(sine, 0f, WIDTH_SCALE * 0.3f);
        shuttle.sprite.transform.localScale = new Vector3(scale, scale, 1f);

        // Larger shuttles move toward negative z, 100 per unit of scale (0.65 gives -65); at base
        // scale z is 0.
        float offsetZ = -scale * 100;
        if (WIDTH_SCALE == scale)
            offsetZ = 0f;

        shuttle.sprite.transform.localPosition = new Vector3(
            shuttle.sprite.transform.localPosition.x,
            shuttle.sprite.transform.localPosition.y,
            offsetZ);
    }

    // 청소!
    public void Clear()
    {
        // DestroyImmediate removes each shuttle object at once, so a rebuild in the same frame
        // starts from an empty scroll.
        for (int i = 0; i < _listShuttle.Count; i++)
        {
            Shuttle shuttle = _listShuttle[i];

            GameObject.DestroyImmediate(shuttle.sprite.gameObject);
        }

        _listShuttle.Clear();
    }

    public void MoveScrollBar()
    { }

    /// <summary>
    /// 톨 형태에서 지정된 위치로 이동.
    /// </summary>
    public override void SetPosition(int iCellPos)
    {
        // Cell spacing here is shuttle width times WIDTH_SCALE plus the tail: width 200, scale
        // 0.5, tail 10 and cell 3 give -330. From content world x 0 the distance is 330, positive,
        // so Update lowers x.
        _fMoveToPos = -(_Adapter.getShuttleWidth() * WIDTH_SCALE + _fCellWidthTail) * iCellPos;
        _fMoveByPos = Mathf.Ceil(-_fMoveToPos + _goScroll.transform.position.x);
        _bMoveByPos = true;

        MoveScrollBar();
    }

    #endregion

    protected override void InitLimitLine()
    {
        // Without an adapter the limits keep their previous values.
        if (null == _Adapter)
            return;

        // Width 200 and tail 10 give _fCellWidth 110 and _fCellHalfWidth 60.
        float shuttleWidth = _Adapter.getShuttleWidth() * 0.5f;
        _fCellWidth = shuttleWidth + _fCellWidthTail;
        _fCellHalfWidth = shuttleWidth * 0.5f + _fCellWidthTail;

        _fAddHead = T3Screen.width * 0.5f - _fCellHalfWidth;
        _fAddTail = T3Screen.width * 0.5f - _fCellHalfWidth;


        // 해당 영역부터 이동 //
        switch (_eAnchor)
        {
            case eANCHOR.LEFT_TOP:
                _fLimitLeft = transform.position.x - _fCellHalfWidth * 1.05f;
                _fLimitRight = transform.position.x + width + _fCellHalfWidth * 1.05f;
                break;

            case eANCHOR.TOP:
            case eANCHOR.CENTER:
                // Top and centre anchoring put them half a screen plus one half-cell either side
                // of the view; other anchors keep the previous limits.
                _fLimitLeft = transform.position.x - (_fAddHead + _fCellHalfWidth * 2.0f);
                _fLimitRight = transform.position.x + (_fAddTail + _fCellHalfWidth * 2.0f);
               
                break;

        }
    }

    // Adapter 등록 //
    public void NotifyDataSetChanged(bool bRefresh = true)
    {
        // 스크롤을 보내야 function이 호출 될떄 스크롤이 셋팅된다.
        Vector3 vecScrollPos = _goScroll.transform.localPosition;
        // Position and drag delta are saved first so a call with bRefresh false can restore them
        // at the end.
        Vector3 vec2Temp = _vec2Delta;
        _fScrollWidthSum = 0.0f;
        _vec2Delta = Vector3.zero;
        WIDTH_SCALE = _Adapter.getScaleDefault().x;

        Clear();

        InitLimitLine();

        exSprite _sprite = null;
        GameObject _goObjectTemp = null;
        var i2_shuttleCount = _Adapter.getShuttleCount();
        // One shuttle per getShuttleSeekJump() items, capped at getShuttleCount(): 25 items, jump
        // 2 and 7 shuttles give min(7, ceil(12.5) = 13) = 7.
        var i2_count = (int)Mathf.Ceil((float)_Adapter.getCount() / (float)_Adapter.getShuttleSeekJump() );
        int count = Math.Min(i2_shuttleCount, i2_count );
        for (int i = 0; i < count ; i++)
        {
            // Create Shuttle //
            _sprite = _Adapter.getShuttleView(ref _goObjectTemp, i).GetComponent<exSprite>();

            T3BaseObject.SetParent(_sprite.gameObject, _goScroll);

            _sprite.transform.localScale = _Adapter.getScaleDefault();
            // Shuttles run left to right from the content's local x, one _fCellWidth apart.
            _vec3Temp.Set(_goScroll.transform.localPosition.x + _fScrollWidthSum, 0, 0);

            _sprite.transform.localPosition = _vec3Temp;
            _fScrollWidthSum += _fCellWidth;

            Shuttle shuttle = new Shuttle();

            shuttle.iIdx = i;
            shuttle.sprite = _sprite;

            // Starting data indices are i times the jump: 0, 2, 4 and so on.
            shuttle.iPosition = shuttle.iIdx * _Adapter.getShuttleSeekJump();


            _listShuttle.Add(shuttle);

            StartCoroutine(_Adapter.getShuttleIn(shuttle.sprite, shuttle.iIdx, shuttle.iPosition));
        }

        // 스크롤 1페이지에 나타날 수있는 카운트를 실제 카운트가 적을경우.
        if (null != _sprite)
        {
            // Scroll width covers every data cell, not only pooled ones: 13 cells of 110 give 1430
            // before padding and 10 more are added. With no shuttles it is padding plus 10.
            _fScrollWidthSum = _fCellWidth * (int)i2_count ;
        }

        _fScrollWidthSum += _fAddHead + _fAddTail;
        _fScrollWidthSum += 10f;

        // Makes the next Update run the wrap and scaling pass over the new shuttles.
        _bScroll = true;

        //! 윈도우 크기 변경으로 NotifyDataSetChanged가 호출되면 리프레쉬 값이 false 여도 스크롤 Y 위치가 변경된다.
        //그래서 호출 전 스크롤 위치를 로컬 변수에 저장해 두고 그 값으로 되돌린다.
        if (false == bRefresh)
        {
            _vec2Delta = vec2Temp;
            _goScroll.transform.localPosition = vecScrollPos;
        }
    }
}
