/*
 * The static addAction outlives scene loads, so only the first LoginSence attaches UIMgr and
 * SdkTool; later copies destroy their own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginSence : MonoBehaviour {

	public static Dictionary<string,int> addAction=new Dictionary<string, int>();//登录场景添加的控制器 类似单例？

	void Start () {

		string k="UIMgr";
		if(!addAction.ContainsKey(k)){

			addAction.Add(k,1);

			Global.addComponent (k, gameObject);

			Global.addComponent ("SdkTool", gameObject);
		}else{
			//其他部分已经添加控制器 此处不加载
		
			Destroy(gameObject);

		}
	}

}
