/*
 * Resolves a type name by searching UnityEngine (bare, then with a "UnityEngine." prefix), then
 * Assembly-CSharp, Assembly-CSharp-firstpass and System. The first match wins, so "Transform"
 * becomes UnityEngine.Transform; null means no assembly had it.
 */
using System;
using UnityEngine;

public class GameTools
{
	public static System.Type GetType(string strName)
	{
		System.Reflection.Assembly engineAssembly = AppDomain.CurrentDomain.Load("UnityEngine");
		Type t = engineAssembly.GetType(strName);
		if (t == null)
			t = engineAssembly.GetType("UnityEngine." + strName);
		

        if (t == null)
        {
		    System.Reflection.Assembly gameAssembly = AppDomain.CurrentDomain.Load("Assembly-CSharp");
		
		    t = gameAssembly.GetType(strName);
        }

		if (t == null)
		{
			System.Reflection.Assembly firstpassAssembly = AppDomain.CurrentDomain.Load("Assembly-CSharp-firstpass");
			
			t = firstpassAssembly.GetType (strName);
		}
		
		if (t == null) 
		{
			System.Reflection.Assembly systemAssembly = AppDomain.CurrentDomain.Load("System");
			t = systemAssembly.GetType(strName);
		}
        
		return t;
	}

}
