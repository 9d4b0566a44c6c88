namespace Zenlavio.Map.Model
{
	public class MonsterComboSkillData
	{
		public byte stageIndex;

		/// <summary>
		/// Each entry is parsed from one segment of the Comboskill column.
		/// </summary>
		public uint comboSkillId;

		/// <summary>
		/// 连携技能等级
		/// </summary>
		public ushort skillLevel;

		/// <summary>
		/// 怪物位置数组(0为第一个位置)
		/// </summary>
		public byte[] monsterPosArr;
	}
}
