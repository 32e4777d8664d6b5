/*
 * Stores one battle record: an id, a name, an icon index, attacker and win flags, a level, a
 * score, a long time value and a new flag. It writes these to a binary stream after the base
 * class's own fields and reads them back in the same order. It can also copy them from another
 * instance. serialize and deserialize must stay in step field for field, because the stream
 * carries no tags and any change in order or type shifts every later read.
 */
using UnityEngine;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
[global::System.Serializable]
public class UserBattleLog : AbstractContent
{
    /// <summary>
    /// isAttacker, isWin and timeValue have no initializer, so they start as false, false and 0. By
    /// contrast, level starts at 1 and isNew at true, and these are the values a NewInstance result
    /// carries.
    /// </summary>
    private bool isAttacker;
    private bool isWin;
    private long timeValue;
    private ObscuredInt id = 0;
    public ObscuredInt getId()
    {
        return id;
    }
    public void setId(ObscuredInt value)
    {
        id = value;
    }
    private string name = string.Empty;
    public string getName()
    {
        return name;
    }
    public void setName(string value)
    {
        name = value;
    }
    private ObscuredInt iconIndex = 0;
    public ObscuredInt getIconIndex()
    {
        return iconIndex;
    }
    public void setIconIndex(ObscuredInt value)
    {
        iconIndex = value;
    }
    public bool getIsAttacker()
    {
        return isAttacker;
    }
    public void setIsAttacker(bool value)
    {
        isAttacker = value;
    }
    private ObscuredInt level = 1;
    public ObscuredInt getLevel()
    {
        return level;
    }
    public void setLevel(ObscuredInt value)
    {
        level = value;
    }
    private ObscuredInt score = 0;
    public ObscuredInt getScore()
    {
        return score;
    }
    public void setScore(ObscuredInt value)
    {
        score = value;
    }
    public bool getIsWin()
    {
        return isWin;
    }
    public void setIsWin(bool value)
    {
        isWin = value;
    }
    public long getTimeValue()
    {
        return timeValue;
    }
    public void setTimeValue(long value)
    {
        timeValue = value;
    }

    private bool isNew = true;
    public bool getIsNew()
    {
        return isNew;
    }
    public void setIsNew(bool value)
    {
        isNew = value;
    }
   

    /// <summary>
    /// Layout after the base fields: int id, name via putString, int iconIndex, bool isAttacker,
    /// int level, int score, bool isWin, 8-byte timeValue, bool isNew. BinaryWriter writes each
    /// bool as a single byte.
    /// </summary>
    public override void serialize(BinaryWriter writer)
    {
        base.serialize(writer);
        writer.Write((int)id);
        // deserialize expects a 32-bit byte count followed by that many UTF-8 bytes here, so
        // putString has to write the name in that shape for a round trip to work.
        putString(name, writer);
        writer.Write((int)iconIndex);
        writer.Write(isAttacker);
        writer.Write((int)level);
        writer.Write((int)score);
        writer.Write(isWin);
        writer.Write(timeValue);
        writer.Write(isNew);
    }

    public override void deserialize(BinaryReader reader)
    {
        base.deserialize(reader);
        id = (ObscuredInt)reader.ReadInt32();
        // A count of 0 reads no bytes and yields an empty name. A negative count makes ReadBytes
        // throw.
        ObscuredInt countOfbytes = (ObscuredInt)reader.ReadInt32();
        name = System.Text.Encoding.UTF8.GetString(reader.ReadBytes((int)countOfbytes));
        iconIndex = (ObscuredInt)reader.ReadInt32();
        isAttacker = reader.ReadBoolean();
        level = (ObscuredInt)reader.ReadInt32();
        score = (ObscuredInt)reader.ReadInt32();
        isWin = reader.ReadBoolean();
        timeValue = reader.ReadInt64();
        isNew = reader.ReadBoolean();
    }

    public override IContent NewInstance()
    {
        return new UserBattleLog();
    }

    /// <summary>
    /// Joins the fields with no separator and bools print as True or False, so id 7, name "ab" and
    /// iconIndex 3 begin the result as "7ab3". Being lowercase, it does not override
    /// object.ToString.
    /// </summary>
    public string toString()
    {
        string str = string.Empty;
        str += id;
        str += name;
        str += iconIndex;
        str += isAttacker;
        str += level;
        str += score;
        str += isWin;
        str += timeValue;
        str += isNew;
        return str;
    }


    /// <summary>
    /// A null or differently typed argument fails the is test and leaves this object unchanged.
    /// Only the fields declared in this class are copied, with no base.copyFrom call.
    /// </summary>
    public override void copyFrom(IContent copyTarget)
    {
        if (copyTarget is UserBattleLog)
        {
            UserBattleLog cast = (UserBattleLog)copyTarget;
            id = cast.getId();
            name = cast.getName();
            iconIndex = cast.getIconIndex();
            isAttacker = cast.getIsAttacker();
            level = cast.getLevel();
            score = cast.getScore();
            isWin = cast.getIsWin();
            timeValue = cast.getTimeValue();
            isNew = cast.getIsNew();
        }
    }
}
}
