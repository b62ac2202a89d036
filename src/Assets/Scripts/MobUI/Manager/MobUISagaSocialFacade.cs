using System;

public static class MobUISagaSocialFacade {
	
	public static void Login(Action success, Action<string> fail) {
		FB.Login(success, fail);
	}
	
	public static void GetPlayerAvatar(Action<MobUIAvatar> success, Action<string> fail) {
		FB.GetAvatar((string id) => {
			MobUIAvatar avatar = new MobUIAvatar();
			avatar.Id = id;
			avatar.IsOnline = true;
			success(avatar);
		}, fail);
	}
	
	public static int[] ConvertScoreToWorldLevel(int score) {
		return new int[] { score / 50, score % 50 };
	}
}
