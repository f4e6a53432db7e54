/*
 * Serializable IModel record of a user's pet stats; the constructor sets only id to 0, so
 * skill_levels starts null while the other integers start at zero.
 */
using System;

[Serializable]
public class UserPets : IModel
{
    public UserPets()
    {
        this.id = 0;
    }

    public int id { get; set; }
    public int pet_exp { get; set; }
    public int pet_level { get; set; }
    public int pet_level_max { get; set; }
    public int health { get; set; }
    public int speed { get; set; }
    public int evasion { get; set; }
    public int attack { get; set; }
    public int defense { get; set; }
    public string skill_levels { get; set; }
    public int skill_points { get; set; }
}
