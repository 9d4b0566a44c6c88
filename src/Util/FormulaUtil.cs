using System;


namespace Zenlavio.Util {
    public class FormulaUtil {

        /// <summary>
        /// 进阶补偿值计算：(advance+1)*0.25+0.75+max(0,advance-2)*0.5+max(0,advance-5)*0.75+max(0,advance-9)*1+max(0,advance-14)*1.25
        /// </summary>
        /// <param name="advance">英雄进阶等级</param>
        /// <returns></returns>
        public static double GetAdvanceFactor(uint advance) {
            return ((float)(advance + 1) * 0.25f + 0.75f + System.Math.Max(0, (int)advance - 2) * 0.5f
                        + System.Math.Max(0, (int)advance - 5) * 0.75f + System.Math.Max(0, (int)advance - 9) * 1f + System.Math.Max(0, (int)advance - 14) * 1.25f); 
        }

        /// <summary>
        /// 英雄武力 = 成长值*（英雄等级+英雄星数*5）+装备武力+技能武力
        /// </summary>
        /// <param name="growValue">英雄成长值(按英雄的武力值，智力值，统率值区分类型，分别进行计算)</param>
        /// <param name="heroLevel"></param>
        /// <param name="starLevel"></param>
        /// <param name="equipForceValue">装备武力</param>
        /// <param name="skillForceValue">技能武力</param>
        /// <returns></returns>
        public static double GetTotalStrength(uint growValue, uint heroLevel, uint starLevel, uint equipForceValue, uint skillForceValue) {
            return Math.Ceiling(Convert.ToDouble(growValue * (heroLevel + starLevel * 5) + equipForceValue + skillForceValue)); 
        }


        /// <summary>
        /// 英雄智力 = 成长值*（英雄等级+英雄星数*5）+装备智力+技能智力
        /// </summary>
        /// <param name="growValue">英雄成长值(按英雄的武力值，智力值，统率值区分类型，分别进行计算)</param>
        /// <param name="heroLevel"></param>
        /// <param name="starLevel"></param>
        /// <param name="equipIntellValue">装备智力</param>
        /// <param name="skillIntellValue">技能智力</param>
        /// <returns></returns>
        public static double GetTotalIntelligence(uint growValue, uint heroLevel, uint starLevel, uint equipIntellValue, uint skillIntellValue) {
            return Math.Ceiling(Convert.ToDouble(growValue * (heroLevel + starLevel * 5) + equipIntellValue + skillIntellValue));
        }

        /// <summary>
        /// 英雄统率 = 成长值*（英雄等级+英雄星数*5）+装备统率+技能统率
        /// </summary>
        /// <param name="growValue">英雄成长值(按英雄的武力值，智力值，统率值区分类型，分别进行计算)</param>
        /// <param name="heroLevel"></param>
        /// <param name="starLevel"></param>
        /// <param name="equipCommanderValue">装备统率</param>
        /// <param name="skillCommanderValue">技能统率</param>
        /// <returns></returns>
        public static double GetTotalCommander(uint growValue, uint heroLevel, uint starLevel, uint equipCommanderValue, uint skillCommanderValue) {
            return Math.Ceiling(Convert.ToDouble(growValue * (heroLevel + starLevel * 5) + equipCommanderValue + skillCommanderValue)); 
        }

        /// <summary>
        /// 英雄生命 = 英雄动态统率值*18+英雄静态生命值*进阶补偿值+装备生命值+技能生命值
        /// </summary>
        /// <param name="totalCommanderVale">英雄动态统率</param>
        /// <param name="baseHP"></param>
        /// <param name="advanceFactor">进阶补偿值</param>
        /// <param name="equipHP">装备生命值</param>
        /// <param name="skillHP">技能生命值</param>
        /// <returns></returns>
        public static double GetTotalHP(double totalCommanderVale, uint baseHP, double advanceFactor, uint equipHP, uint skillHP) {
            return Math.Ceiling(Convert.ToDouble(totalCommanderVale * 18 + baseHP * advanceFactor + equipHP + skillHP)); 
        }


        /// <summary>
        /// 物理攻击 = 英雄动态武力+英雄静态物理攻击值*进阶补偿值+装备攻击值+技能攻击值+1*缘分
        /// </summary>
        /// <param name="totalForceValue">英雄动态武力</param>
        /// <param name="basePhyAttk">英雄静态物理攻击力</param>
        /// <param name="advanceFactor"></param>
        /// <param name="equipPhyAtk"></param>
        /// <param name="skillPhyAtk"></param>
        /// <param name="fatePercent">缘分</param>
        /// <returns></returns>
        public static double GetPhysicsAttack(double totalForceValue, uint basePhyAttk, double advanceFactor, uint equipPhyAtk, uint skillPhyAtk, float fatePercent) {
            return totalForceValue + basePhyAttk * advanceFactor + equipPhyAtk + skillPhyAtk + 1* fatePercent;
        }

    }
}
