/*
 * Stores per-buddy progress as an id, three integer levels, an unlocked flag and a new flag. It
 * writes them to a binary stream after the base class's fields, reads them back in the same order,
 * and can copy them from another instance. serialize and deserialize must list the fields in
 * identical order and types, since nothing in the stream marks where a field begins.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
[global::System.Serializable]
public class UserBuddy : AbstractContent
{

    /// <summary>
    /// Every numeric field starts at 0 and hasUnlocked at false, while isNew starts true, so a
    /// NewInstance result is a locked, new, level-0 entry.
    /// </summary>
    private ObscuredInt id = 0;
    public ObscuredInt getId()
    {
        return id;
    }
    public void setId(ObscuredInt value)
    {
        id = value;
    }
    private ObscuredInt level = 0;
    public ObscuredInt getLevel()
    {
        return level;
    }
    public void setLevel(ObscuredInt value)
    {
        level = value;
    }
    private ObscuredInt typeLevel = 0;
    public ObscuredInt getTypeLevel()
    {
        return typeLevel;
    }
    public void setTypeLevel(ObscuredInt value)
    {
        typeLevel = value;
    }
    private ObscuredInt talentLevel = 0;
    public ObscuredInt getTalentLevel()
    {
        return talentLevel;
    }
    public void setTalentLevel(ObscuredInt value)
    {
        talentLevel = value;
    }
    private bool hasUnlocked;
    public bool getHasUnlocked()
    {
        return hasUnlocked;
    }
    public void setHasUnlocked(bool value)
    {
        hasUnlocked = value;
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
    /// Layout after the base fields: four 4-byte ints (id, level, typeLevel, talentLevel), then
    /// hasUnlocked and isNew as one byte each.
    /// </summary>
    public override void serialize(BinaryWriter writer)
    {
        base.serialize(writer);
        writer.Write((int)id);
        writer.Write((int)level);
        writer.Write((int)typeLevel);
        writer.Write((int)talentLevel);
        writer.Write(hasUnlocked);
        writer.Write(isNew);
    }

    
    public override void deserialize(BinaryReader reader)
    {
        base.deserialize(reader);
        // Reads back in exactly the order serialize wrote, so adding a field means inserting it at
        // the same position in both methods.
        id = (ObscuredInt)reader.ReadInt32();
        level = (ObscuredInt)reader.ReadInt32();
        typeLevel = (ObscuredInt)reader.ReadInt32();
        talentLevel = (ObscuredInt)reader.ReadInt32();
        hasUnlocked = reader.ReadBoolean();
        isNew = reader.ReadBoolean();
    }

    public override IContent NewInstance()
    {
        return new UserBuddy();
    }

    /// <summary>
    /// Concatenates with no separator, so id 5 with levels 1, 2 and 3 starts as "5123" before the
    /// True or False flags.
    /// </summary>
    public string toString()
    {
        string str = string.Empty;
        str += id;
        str += level;
        str += typeLevel;
        str += talentLevel;
        str += hasUnlocked;
        str += isNew;
        return str;
    }

    /// <summary>
    /// A null or other-typed argument fails the is test and changes nothing. No base.copyFrom call
    /// is made, so only these six fields are copied.
    /// </summary>
    public override void copyFrom(IContent copyTarget)
    {
        if (copyTarget is UserBuddy)
        {
            UserBuddy cast = (UserBuddy)copyTarget;
            id = cast.getId();
            level = cast.getLevel();
            typeLevel = cast.getTypeLevel();
            talentLevel = cast.getTalentLevel();
            hasUnlocked = cast.getHasUnlocked();
            isNew = cast.getIsNew();
        }
    }
}
}
