/*
 * Computes lazily how the real screen maps onto a 960x640 design resolution. The axis whose aspect
 * fits is kept at design size and the other is extended, giving per-axis scales and a
 * screen-to-game factor. The -1 values make the first access call ComputeSize, and the results are
 * not recomputed afterwards.
 */
using UnityEngine;

public class LibGameScreen
{
	//标准分辨率
	private static int  STAND_WIDTH  = 960;
	private static int  STAND_HEIGHT = 640;
	
	//当前分辨率
	private static int msWidth = 0;
	private static int msHeight = 0;
	
	//当前分辨率跟标准分辨率的比例
	private static float msWidthScale = -1.0f;
	private static float msHeightScale = -1.0f;
	
	//用来把Screen坐标转换到Game坐标
	private static float msfConvertRatio = -1.0f; 
	
	public static float WidthScale
	{
		get 
		{
			if (msWidthScale < 0)
			{
				ComputeSize();
			}
			
			return msWidthScale;
		}
	}
	
	public static float HeightScale
	{
		get 
		{
			if (msHeightScale < 0)
			{
				ComputeSize();
			}
			
			return msHeightScale;
		}
	}

	
	private static void ComputeSize()
	{
		float standRatio = STAND_WIDTH / (float)STAND_HEIGHT;
		float ratio      = Screen.width / (float)Screen.height;
		
		if (ratio > standRatio)
		{
			//宽屏，以高为标准
			msHeight = STAND_HEIGHT;
			// For a 1136x640 screen the ratio 1.775 exceeds 1.5, so height stays 640, width
			// becomes 1136, the factor is 1.0 and WidthScale is about 1.183.
			msWidth  = (int)(Screen.width * (STAND_HEIGHT / (float)Screen.height));
			msfConvertRatio = STAND_HEIGHT / (float)Screen.height;
		}
		else
		{
			//高屏，以宽为标准
			msWidth  = STAND_WIDTH;
			msHeight = (int)(Screen.height * (STAND_WIDTH / (float)Screen.width));
			msfConvertRatio = STAND_WIDTH / (float)Screen.width;
		}
		
		msWidthScale  = msWidth / (float)STAND_WIDTH;
		msHeightScale = msHeight / (float)STAND_HEIGHT;
		
	}
	
	public static float ScreenSizeToGameSize( float fScreenSize )
	{
		if (msfConvertRatio < 0)
		{
			ComputeSize();
		}
		
		return msfConvertRatio * fScreenSize;
	}
}
