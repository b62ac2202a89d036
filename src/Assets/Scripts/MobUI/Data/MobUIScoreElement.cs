/*
 * A plain holder for a rank, a UID string and a double score, each kept in a private field behind
 * a get/set property that does no validation.
 */
namespace MobUI.Manager.Data
{	
	public class MobUIScoreElement
	{
	
		private int rank;
		
		public int Rank
		{
			get
			{
				return rank;
			}
			set
			{
				rank = value;
			}
		}
		private string uid;
		
		public string UID
		{
			get
			{
				return uid;
			}
			set
			{
				uid = value;
			}
		}
		private double score;
		
		public double Score
		{
			get
			{
				return score;
			}
			set
			{
				score = value;
			}
		}
	}
}
