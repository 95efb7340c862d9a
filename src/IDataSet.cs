/*
 * Query surface over game data. It returns full lists of recipes, countries, element groups and
 * elements, looks up single items by id or by recipe hash, and lists the groups of a country or
 * the elements of a group.
 */
using System.Collections.Generic;

public interface IDataSet
{
    List<Recipe> GetAllRecipe();
    List<Country> GetAllCountries();
    List<GroupOfElements> GetAllGroups();
    List<ComponentElement> GetAllElements();

    Recipe GetRecipeByHash(int hash);
    Country GetCountryById(int countryId);
    GroupOfElements GetGroupById(int groupId);
    ComponentElement GetElementById(int elementId);

    List<GroupOfElements> GetGroupsByCountryId(int countryId);
    List<ComponentElement> GetElementsByGroupId(int groupId);
}
