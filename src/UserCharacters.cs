/*
 * Serializable IModel record of a user's character stats as integer properties; the constructor
 * sets id to 0, and the others also start at zero.
 */
using System;

[Serializable]
public class UserCharacters : IModel
{
    public UserCharacters()
    {
        this.id = 0;
    }

    public int id { get; set; }
    public int character_exp { get; set; }
    public int character_level { get; set; }
    public int character_level_max { get; set; }
    public int current_heath { get; set; }
    public int current_skill { get; set; }
    public int current_bonustime { get; set; }
    public int skill_points { get; set; }
}
