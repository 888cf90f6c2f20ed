/*
 * Value type holding one throw's results: the flip count, score, perfect row, skill and extra
 * step, plus the gold earned from each part; ToString leaves out the gold fields.
 */
namespace Assets.game.logic.playground
{
	public struct ThrowInfo
	{
		public int flips;
		public int score;
		public int perfectRow;
		public SkillType skill;
		public int extraStep;

		public int flipsGold;
		public int perfectGold;
		public int extraStepGold;
		public int skillGold;

		public override string ToString()
		{
			return string.Format("[score={0}, flips={1}, perfect={2}, skill={3}, extraStepAward={4}]", score, flips, perfectRow, skill, extraStep);
		}
	}
}
