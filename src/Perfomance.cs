/*
 * Builds lookup tables once, in the constructor, from a GameFile's recipes, nations, groups and
 * elements, then answers list and key queries from them. Four dictionaries key each item by its
 * GetHashCode. Two more bucket groups by their nation value and elements by their group value. Key
 * lookups return null for an unknown key.
 */
using System.Collections.Generic;
using System.Linq;

public class Perfomance : IDataSet
{
    protected Dictionary<int, Recipe> HashRecipe;
    protected Dictionary<int, Country> HashCountry;
    protected Dictionary<int, GroupOfElements> HashGroup;
    protected Dictionary<int, ComponentElement> HashElements;
    protected Dictionary<int, List<GroupOfElements>> HashGroupsOfCountry;
    protected Dictionary<int, List<ComponentElement>> HashElementsOfGroups;

    public Perfomance(GameFile gameFile)
    {
        // ToDictionary throws if two items in one collection give the same hash code, so
        // construction fails on such duplicates.
        HashGroup = gameFile.groups.ToDictionary(x => x.GetHashCode());
        HashRecipe = gameFile.recipes.ToDictionary(x => x.GetHashCode());
        HashCountry = gameFile.nations.ToDictionary(x => x.GetHashCode());
        HashElements = gameFile.elements.ToDictionary(x => x.GetHashCode());

        // Each bucket keeps its items in source order.
        HashGroupsOfCountry = gameFile.groups.GroupBy(x => x.nation).ToDictionary(gdc => gdc.Key, gdc => gdc.ToList());
        HashElementsOfGroups = gameFile.elements.GroupBy(x => x.group).ToDictionary(gdc => gdc.Key, gdc => gdc.ToList());
    }

    public List<Recipe> GetAllRecipe()
    {
        // Each call builds a new list, so changing the returned list leaves the table unchanged.
        return  HashRecipe.Values.ToList();
    }

    public List<Country> GetAllCountries()
    {
        return HashCountry.Values.ToList();
    }

    public List<GroupOfElements> GetAllGroups()
    {
        return HashGroup.Values.ToList();
    }

    public List<ComponentElement> GetAllElements()
    {
        return HashElements.Values.ToList();
    }

    public Recipe GetRecipeByHash(int hash)
    {
        return HashRecipe.GetValueOrDefault(hash, null);
    }

    /// <summary>
    /// countryId is matched against the GetHashCode keys built in the constructor.
    /// </summary>
    public Country GetCountryById(int countryId)
    {
        return HashCountry.GetValueOrDefault(countryId, null);
    }

    public GroupOfElements GetGroupById(int groupId)
    {
        return HashGroup.GetValueOrDefault(groupId, null);
    }

    public ComponentElement GetElementById(int elementId)
    {
        return HashElements.GetValueOrDefault(elementId, null);
    }

    public List<GroupOfElements> GetGroupsByCountryId(int countryId)
    {
        // A miss returns a fresh empty list, but a hit returns the stored bucket itself, so adding
        // to it changes later results.
        return HashGroupsOfCountry.GetValueOrDefault(countryId, new List<GroupOfElements>());
    }

    public List<ComponentElement> GetElementsByGroupId(int groupId)
    {
        return HashElementsOfGroups.GetValueOrDefault(groupId, new List<ComponentElement>());
    }
}
