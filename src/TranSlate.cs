/*
 * Static helpers for angles, distances, clamping and random offsets on a plane, with no shared
 * state.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 方法针对常用布局数据
/// </summary>
public class TranSlate
{

    public static Vector2 AngleChangeVec2()
    {
        return new Vector2();
    }
    //vector 向量
    public static float Vec2ChangeAngle(Vector2 pos1, Vector2 pos2)
    {
        // The angle is measured clockwise from up, from 0 to 360. From the origin, target (1,0)
        // gives 90; target (-1,0) also gives 90 from Vector2.Angle, and that becomes 270 because x
        // is negative.
        float angle = Vector2.Angle(new Vector2(pos2.x - pos1.x, pos2.y - pos1.y), Vector2.up);
        if ((pos2.x - pos1.x) < 0)//处理LeftStick方向
        {
            angle = 360 - angle;
        }
        return angle;
    }
    public static float Vec3ChangeAngle(Vector3 pos1, Vector3 pos2)
    {
        // Same as Vec2ChangeAngle, but on the x-z plane with +z taken as up.
        float angle = Vector2.Angle(new Vector2(pos2.x - pos1.x, pos2.z - pos1.z), Vector2.up);
        if ((pos2.x - pos1.x) < 0)//处理LeftStick方向
        {
            angle = 360 - angle;
        }
        return angle;
    }
    public static bool IsInAngleRange(float _newStickAngle, float lastAngle, float range)
    {
        // Handles a window that crosses 0/360. With lastAngle 350 and range 20 it accepts values
        // above 330 or below 10; with lastAngle 10 it accepts values above 350 or below 30. The
        // bounds themselves are excluded.
        if (lastAngle + range > 360)
        {
            if (_newStickAngle > (lastAngle - range) || _newStickAngle < (lastAngle + range - 360))
            {
                return true;
            }
        }
        else if ((lastAngle - range) < 0)
        {
            if (_newStickAngle > (lastAngle - range + 360) || _newStickAngle < (lastAngle + range))
            {
                return true;
            }
        }
        else
        {
            if (_newStickAngle > (lastAngle - range) && _newStickAngle < (lastAngle + range))
            {
                return true;
            }
        }
        return false;
    }
    //点到直线的距离
    public static float PosToLineLength(Vector3 pos1, Vector3 pos2, Vector3 pos)
    {
        float result = 0.0f;
        float x1 = pos1.x;
        float y1 = pos1.z;
        float x2 = pos2.x;
        float y2 = pos2.z;
        float x3 = pos.x;
        float y3 = pos.z;

        // Returns the distance from pos to the infinite line through pos1 and pos2 on the x-z
        // plane, handling vertical and horizontal lines separately to avoid dividing by zero. For
        // the line (0,0)-(2,2) and the point (2,0), k is 1, b is 0 and the result is 2/√2 ≈ 1.414.
        // Equal pos1 and pos2 take the first branch.
        if (x1 == x2)
        {
            result = Mathf.Abs(x3 - x1);
        }
        else if (y1 == y2)
        {
            result = Mathf.Abs(y3 - y1);
        }
        else
        {
            float k = (y2 - y1) / (x2 - x1);
            float b = y1 - k * x1;
            result = Mathf.Abs(k * x3 - y3 + b) / Mathf.Sqrt(k * k + 1);
        }
        return result;
    }
	//获取范围内的位移
	public static Vector2 GetPosBtween(float betweenX,float betweenY){
		
		Vector2 pos=new Vector2();
		
		// Each axis is drawn between 1 and its bound.
		pos.x = Random.Range(1f, betweenX);
		
		pos.y = Random.Range(1f, betweenY);
		
		return pos;
	}
	public static Vector2 GetPosBtweenRange(Vector3 pos,float betweenX,float betweenY, float xMinRange, float xMaxRange, float yMinRange, float yMaxRange){
		
		float offsetX=Random.Range(-betweenX,betweenX);
		
		float offsetY=Random.Range(-betweenY,betweenY);
		
		Vector2 newVec2 = new Vector2();
		
		// Reads pos.x and pos.y, not z, and clamps each sum through GetTrue, which takes the
		// maximum before the minimum.
		newVec2.x = pos.x + offsetX;
		
		newVec2.y = pos.y + offsetY;
		
		newVec2.x = GetTrue(newVec2.x, xMaxRange, xMinRange);
		
		newVec2.y = GetTrue(newVec2.y, yMaxRange, yMinRange);
		
		return newVec2;
	}
	//比较大小 赋值
	public static float GetTrue(float num,float betweenMaxNum,float betweenMinNum){
		
		if(num<betweenMinNum){
			
			return betweenMinNum;
		}else if(num > betweenMaxNum){
			
			return betweenMaxNum;
		
		}
		return num;
	}
	public static bool isInBetweem(Vector3 searchPos,Vector3 targetPos,float rangex,float rangey){
		
		// A strict box test on x and y only; z is ignored.
		if(Mathf.Abs(searchPos.x-targetPos.x)<rangex && Mathf.Abs(searchPos.y-targetPos.y)<rangey){
			
			return true;
		}
		return false;
	}
}
