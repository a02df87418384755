/*
 * Drags the object along one axis, then lets it coast with friction and springs it back inside
 * mMinPos to mMaxPos. OnMoveDrag moves the object and records the last step and frame time.
 * OnStopDrag turns these into a launch speed, and Update integrates that speed each frame until
 * the object settles.
 */
using UnityEngine;

public class LibDragMoveWidget : LibDragResponseWidget
{
	public enum DragDir { Dir_X, Dir_Y }
	
	public DragDir	mDragDir;
	public float	mMinPos		   = 0;
	public float	mMaxPos		   = 0;
	
	public float 	mMaxSpeed      = 1000.0f;
	public float  mAccFactor   = 1.5f;    // 摩擦力系数
	public float	mForceFactor   = 0.5f;   // 位置修正系数
	public float  mfDragMoveDistance = 20;
	private float  mfMinSpeed = 50;
	 
	private float   mfSpeed;
	private bool   mbIsAnimation;
	private float  mfDeltaTime;
	
	private float	mfDragDistance;
	
	public override void OnStartDrag()
	{
		mfDragDistance   = 0;
		mbIsAnimation    = false;
	}
	
	public override void OnStopDrag()
	{
		Vector3 pos = this.transform.localPosition;
		if (Mathf.Abs(mfDragDistance) > mfDragMoveDistance)
		{
			// Speed is the last move divided by that frame's time, so 30 units in 0.02 s gives
			// 1500, clamped to plus or minus mMaxSpeed (1000).
			mfSpeed	    = mfDragDistance / mfDeltaTime;
			mbIsAnimation = true;
			if (Mathf.Abs(mfSpeed) > mMaxSpeed)
			{
				mfSpeed = mfSpeed / Mathf.Abs(mfSpeed) * mMaxSpeed;
			}
		}
		else if (pos[(int)mDragDir] > mMaxPos || pos[(int)mDragDir] < mMinPos)
		{
			// A short final move released outside the bounds starts the spring back from rest.
			mfSpeed = 0;
			mbIsAnimation = true;
		}
	}
	
	//模拟弹簧运动
	public void Update()
	{		
		if (!mbIsAnimation)
		{
			return;
		}
		mfSpeed  -= (mfSpeed * mAccFactor) * Time.deltaTime;
		
		
		Vector3 pos = this.transform.localPosition;		
		
		float curPos  = pos[(int)mDragDir];
		if (curPos > mMaxPos)
		{
			mfSpeed += (mMaxPos - curPos) * mForceFactor;
		}
		else if ( curPos < mMinPos)
		{
			mfSpeed += (mMinPos - curPos) * mForceFactor;
		}
		else if (Mathf.Abs(mfSpeed) <= mfMinSpeed)
		{
			mbIsAnimation = false;
		}
		
		float offset = mfSpeed * Time.deltaTime;
		
		// If this step would cross a bound from outside, the object snaps to the bound and stops
		// rather than overshooting.
		if (curPos < mMinPos && curPos + offset >= mMinPos)
		{
			curPos = mMinPos;
			mbIsAnimation = false;
		}
		else if (curPos > mMaxPos && curPos + offset <= mMaxPos)
		{
			curPos = mMaxPos;
			mbIsAnimation = false;
		}
		else
		{
			curPos = curPos + offset;
		}
		
		pos[(int)mDragDir]      = curPos;
		this.transform.localPosition = pos;
	}
	
	public override void OnMoveDrag( Vector2 delta ) 
	{
		mfDeltaTime = Time.deltaTime;
		
		Vector3 pos = this.transform.localPosition;
		float distFactor = 0;
		
		if (pos[(int)mDragDir] > mMaxPos)
		{
			// Beyond a bound, drag moves are damped linearly and stop fully 150 units out, so a
			// position 75 units over halves each move.
			distFactor = Mathf.Min(1.0f, (pos[(int)mDragDir] - mMaxPos) / 150.0f);
		}
		else if (pos[(int)mDragDir] < mMinPos)
		{
			distFactor = Mathf.Min(1.0f, (mMinPos - pos[(int)mDragDir]) / 150.0f);
		}
		
		float move = delta[(int)mDragDir] * (1 - distFactor);
		pos[(int)mDragDir]   += move;
        mfDragDistance = move;
		
		this.transform.localPosition = pos;
	}
	
}
