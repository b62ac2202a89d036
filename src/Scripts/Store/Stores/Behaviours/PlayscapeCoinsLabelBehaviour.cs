/*
 * Keeps a UILabel showing the coin count. Start reads it once, then a background thread calls
 * UpdatePlayscapeCoins every 200 ms until OnDestroy sets the flag. Update copies
 * PlayscapePlugin.Singleton.CurrentCoins into the label every 20th frame.
 */
using System.Threading;
using GALBENO;

public class PlayscapeCoinsLabelBehaviour : UnityEngine.MonoBehaviour {
	
	private UILabel label;
	
	private int currentCoins = 0;
	private bool destroyed=false;

	private Thread m_Thread;
	

	// Use this for initialization
	void Start () 
	{
		this.label = this.GetComponent<UILabel>();
		
		currentCoins = PlayscapePlugin.Singleton.UpdatePlayscapeCoins();

		m_Thread = new Thread(new ThreadStart(UpdateCoins));
		m_Thread.Start();
	}

	void UpdateCoins()
	{
		while(!destroyed)
		{
			System.Threading.Thread.Sleep(200);
			PlayscapePlugin.Singleton.UpdatePlayscapeCoins();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(UnityEngine.Time.frameCount % 20 == 0)
		{


			this.label.text = PlayscapePlugin.Singleton.CurrentCoins.ToString();
		}
		
	}

	void OnDestroy()
	{
		// Stops the polling loop after its current 200 ms sleep; nothing waits for the thread to
		// end.
		destroyed = true;
	}
}
