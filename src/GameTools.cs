using System;
using UnityEngine;

public class GameTools
{
	/// <summary>
	/// Search order is UnityEngine (bare name, then with a "UnityEngine." prefix), Assembly-CSharp,
	/// firstpass, then System. Returns null if none match.
	/// </summary>
	public static System.Type GetType(string strName)
	{
		Type t = null;

		if(t == null)
		{
			System.Reflection.Assembly Engine_ass = AppDomain.CurrentDomain.Load("UnityEngine");
			t = Engine_ass.GetType(strName);
			if (t == null)
				t = Engine_ass.GetType("UnityEngine." + strName);
		}
		

        if (t == null)
        {
		    // Other names must be namespace-qualified.
		    System.Reflection.Assembly Game_ass = AppDomain.CurrentDomain.Load("Assembly-CSharp");
		
		    t = Game_ass.GetType(strName);
        }

		if (t == null)
		{
			System.Reflection.Assembly Game_ass = AppDomain.CurrentDomain.Load("Assembly-CSharp-firstpass");
			
			t = Game_ass.GetType (strName);
		}
		
		if (t == null) 
		{
			System.Reflection.Assembly Myclass_ass = AppDomain.CurrentDomain.Load("System");
			t = Myclass_ass.GetType(strName);
		}
        
		return t;
	}

}
