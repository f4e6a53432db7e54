/*
 * Serializable IModel record of a user's per-map state; the constructor sets all five integer
 * fields to zero.
 */
using System;

[Serializable]
public class UserMaps : IModel
{
    public UserMaps()
    {
        this.id = 0;
        this.is_lock = 0;
        this.is_complete = 0;
        this.star = 0;
        this.high_score = 0;
    }

    public int id { get; set; }
    public int is_lock { get; set; }
    public int is_complete { get; set; }
    public int star { get; set; }
    public int high_score { get; set; }
}
