using UnityEngine;
using UnityEngine.UI;

public class DriveLoadView : MonoBehaviour {

	public Text SizeText;
	public Text StatusLabel;
	public Image bar;
	public GameObject ProgressKnob;
	float wid;
	string s2="检查更新";
	public float total;
	string str=".";
	float temp;



	// Use this for initialization
	void Start () {
		wid = bar.rectTransform.sizeDelta.x;

		setPro (0);
	}
	public void setPro(float left,float all=-1)
	{

		if (all == -1) {
			all=total;

		}

		total = all;
		
		if (all == 0) {
			SizeText.text = string.Empty;
			bar.rectTransform.sizeDelta = new Vector2 (wid, bar.rectTransform.sizeDelta.y);
			
			ProgressKnob.transform.localPosition=new Vector3(-bar.rectTransform.sizeDelta.x+20f,0);
			
			return;
		}
		if (left > all) {
			
			left=all;
		}
		s2="加载中";
		SizeText.text =string.Format("{0}/{1}",getSize(left),getSize(all));
		
		bar.rectTransform.sizeDelta = new Vector2 (((all-left)/all)*wid, bar.rectTransform.sizeDelta.y);
		
		ProgressKnob.transform.localPosition=new Vector3(-bar.rectTransform.sizeDelta.x+20f,0);
		
	}
	string getSize(float b)
	{
		int c=Mathf.FloorToInt(b/1024);
		
		if (c > 1024) {
			
			return Mathf.FloorToInt(c/1024f) +"Mb";
		}
		return c+"Kb";
	}


	
	// Update is called once per frame
	void Update () {
		temp+=Time.deltaTime;
		if (temp>1) {

			temp=0f;
			if(str.Length<5)
			{
				str+=" .";
			}
			else
			{
				str=" .";
			}
			
		}

		StatusLabel.text=s2+str;
		if (Input.GetKeyDown (KeyCode.A)) {
			setPro(test+=18801,-1);
			Debug.Log (test);
		}
	}
	int test;
}
