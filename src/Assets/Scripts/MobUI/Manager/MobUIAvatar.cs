/*
 * Plain data holder for a player's id, name, score and online flag, with the picture address,
 * world and level derived on read.
 */
using UnityEngine;

public class MobUIAvatar {	
	
	private string id;
	private string name;
	private string imagePath;	
	private int score;	
	private bool isOnline;
	
	public string Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
	
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}
	
	public string ImagePath {
		get {
			// Without an id there is no profile picture to point at, so callers get an empty
			// string rather than a partial Facebook address.
			if (string.IsNullOrEmpty(this.id)) {
				return string.Empty;
			}
			return string.Format("https://graph.facebook.com/{0}/picture", this.Id);
		}
	}	

	public int Score {
		get {
			return this.score;
		}
		set {
			this.score = value;
		}
	}

	public int Level {
		get {			
			// The facade returns world at index 0 and level at index 1, and both are recomputed
			// from score on every read.
			return MobUISagaSocialFacade.ConvertScoreToWorldLevel(this.score)[1];
		}
	}

	public int World {
		get {
			return MobUISagaSocialFacade.ConvertScoreToWorldLevel(this.score)[0];
		}
	}

	public bool IsOnline {
		get {
			return this.isOnline;
		}
		set {
			this.isOnline = value;
		}
	}

}
