using System.Collections.Generic;

namespace BraroLia.LANRIDORShop
{
    /*
    SkillBalance: загружает баланс для скиллов персонажа.
    name: имя скилла.
    baseValue - начальное значение.
    costs - цена каждого скилла за уровень.
    values - значение скилла за уровень.   
    */
    public class SkillBalance
    {
        public string name;
        public int baseValue;
        public List<int> costs;
        public List<int> values;
        public SkillBalance(string skillName, Dictionary<string,int> data)
        {
            name=skillName;
            costs = new List<int>();
            values = new List<int>();
            // Throws if the key "baseValue" is absent.
            baseValue = data["baseValue"];

            // Keys starting with "value" or "cost" become levels in dictionary enumeration order,
            // not by any numeric suffix.
            foreach (string key in data.Keys)
            {
                // "value" would also match a key like "values"; "baseValue" is skipped because it
                // does not start at index 0.
                if (key.IndexOf("value") == 0)
                {
                   values.Add(data[key]); 
                }
                if (key.IndexOf("cost") == 0)               
                {
                   costs.Add(data[key]); 
                }
            }
        }
    }
}
