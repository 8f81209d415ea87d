/*
 * Shows download progress: setPro sizes a bar and places a knob by the byte counts given and
 * prints both sizes, while Update adds animated dots to the status text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DriveLoadView : MonoBehaviour {

	public Text SizeText;
	public Text StatusLabel;
	public Image bar;
	public GameObject ProgressKnob;
	float barWidth;
	string statusText="检查更新";
	public float total;
	string dots=".";
	float dotTime;



	// Use this for initialization
	void Start () {
		barWidth = bar.rectTransform.sizeDelta.x;

		setPro (0);
	}
	public void setPro(float left,float all=-1)
	{

		// A value of -1 reuses the stored total; 0 resets the bar to full width and blanks the
		// size text.
		if (all == -1) {
			all=total;

		}

		total = all;
		
		if (all == 0) {
			SizeText.text = string.Empty;
			bar.rectTransform.sizeDelta = new Vector2 (barWidth, bar.rectTransform.sizeDelta.y);
			
			ProgressKnob.transform.localPosition=new Vector3(-bar.rectTransform.sizeDelta.x+20f,0);
			
			return;
		}
		if (left > all) {
			
			left=all;
		}
		statusText="加载中";
		SizeText.text =string.Format("{0}/{1}",getSize(left),getSize(all));
		
		// The bar shrinks as left grows: with all 1000 and left 250 it is 0.75 of barWidth, and
		// the knob's x is minus that width plus 20.
		bar.rectTransform.sizeDelta = new Vector2 (((all-left)/all)*barWidth, bar.rectTransform.sizeDelta.y);
		
		ProgressKnob.transform.localPosition=new Vector3(-bar.rectTransform.sizeDelta.x+20f,0);
		
	}
	string getSize(float bytes)
	{
		int kb=Mathf.FloorToInt(bytes/1024);
		
		// Sizes are floored to whole kilobytes and shown in floored megabytes above 1024 KB, so
		// 1,572,864 bytes is 1536 KB and shows 1Mb.
		if (kb > 1024) {
			
			return Mathf.FloorToInt(kb/1024f) +"Mb";
		}
		return kb+"Kb";
	}


	
	// Update is called once per frame
	void Update () {
		dotTime+=Time.deltaTime;
		if (dotTime>1) {

			dotTime=0f;
			if(dots.Length<5)
			{
				dots+=" .";
			}
			else
			{
				dots=" .";
			}
			
		}

		StatusLabel.text=statusText+dots;
		if (Input.GetKeyDown (KeyCode.A)) {
			setPro(test+=18801,-1);
			Debug.Log (test);
		}
	}
	int test;
}
