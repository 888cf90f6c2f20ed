/*
 * Maps award types to their config string keys and back. The two switches mirror each other, so a
 * new AwardType needs a case in both, and unknown values throw ArgumentOutOfRangeException.
 */
using System;

namespace Assets.game.model.shared.award
{
	public static class AwardUtils
	{
		public static string GetAwardTypeKey (AwardType type)
		{
			switch (type) {
			case AwardType.Gold:
				return "gold";
			case AwardType.Ticket:
				return "ticket";
			case AwardType.Knife:
				return "knife";
			case AwardType.Level:
				return "level";
			default:
				throw new ArgumentOutOfRangeException ("type");
			}
		}

		public static AwardType GetAwardType (string key)
		{
			switch (key) {
			case "gold":
				return AwardType.Gold;
			case "ticket":
				return AwardType.Ticket;
			case "knife":
				return AwardType.Knife;
			case "level":
				return AwardType.Level;
			default:
				throw new ArgumentOutOfRangeException ("key");
			}
		}
	}
}
