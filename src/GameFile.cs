using System;
using System.Collections.Generic;

/// <summary>
/// The game's data as Resources/Data/data holds it.
/// </summary>
[Serializable]
public class GameFile
{
    public List<Country> nations;
    public List<GroupOfElements> groups;
    public List<ComponentElement> elements;
    public List<Recipe> recipes;
}
