/*
 * Holds a date window read from the "periods" constants by id, which must be a list whose first
 * two entries are MM/dd/yyyy dates, parsed with the invariant culture.
 */
using System;
using System.Collections;
using System.Globalization;
using MobUI.Manager;
namespace MobUI.Manager.Data
{
	public class MobUIStoreItemPeriod 
	{
		
		private DateTime begin;
		
		private DateTime end;
		
		public MobUIStoreItemPeriod (String id)
		{
			ArrayList period = MobUIConstantsManager.Singleton.GetElement<ArrayList> ("periods", id);
			
			begin = DateTime.ParseExact (period[0].ToString (), "MM/dd/yyyy", CultureInfo.InvariantCulture);
			
			end = DateTime.ParseExact (period[1].ToString (), "MM/dd/yyyy", CultureInfo.InvariantCulture);
		}
		
		public DateTime Begin 
		{
			get{return begin;}
			set{begin=value;}
		}
	
		public DateTime End 
		{
			get{return end;}
			set{end=value;}
		}
	
		/// <summary>
		/// Begin is compared with the current time but End with today's date, so the whole end day
		/// counts and the window closes only at the midnight after it.
		/// </summary>
		public bool Actived 
		{
			get
			{
				DateTime now =  DateTime.Now;
				return now >= begin && now.Date <= end;
			}
		}
	}
}
