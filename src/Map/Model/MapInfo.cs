/*
 * Holds the player's state for one map, meaning stars, attempt counts, lock flag and reason, next
 * to its static MapData row.
 */
namespace Zenlavio.Map.Model
{
	public class MapInfo
	{
		public MapData data;

		public uint m_uiStar;

		public uint m_uiChallengeTimes;

		public uint m_uiResetTimes;

		private string m_sLockReason;

		public bool isLock
		{
			get
			{
				return m_bLock;
			}
		}

		public string LockReason
		{
			get
			{
				return m_sLockReason;
			}
			set
			{
				m_sLockReason = value;
			}
		}

		public bool m_bLock = true;

		public MapInfo(uint uiMapID)
		{
			data = MapData.GetMapData(uiMapID);
		}
	}
}
