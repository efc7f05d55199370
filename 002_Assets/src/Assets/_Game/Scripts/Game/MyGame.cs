/*
 * Keeps the list of characters in the current game and raises OnCharacterAdd or OnCharacterRemove
 * after each change, so listeners already see the updated list.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyGame : MyComponent<GameComponent, GameComponentInfo>
{
    public event Action<MyGameCharacter> OnCharacterAdd;
    public event Action<MyGameCharacter> OnCharacterRemove;

    public List<MyGameCharacter> myCharacterList = new List<MyGameCharacter>();
    public void AddCharacter(MyGameCharacter character)
    {
        myCharacterList.Add(character);
        if(OnCharacterAdd != null)
        {
            OnCharacterAdd(character);
        }
    }

    public void RemoveCharacter(MyGameCharacter character)
    {
        // Removing a character not in the list changes nothing, but OnCharacterRemove still fires.
        myCharacterList.Remove(character);
        if(OnCharacterRemove != null)
        {
            OnCharacterRemove(character);
        }
    }
}
