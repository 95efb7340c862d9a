/*
 * On Awake, keeps saving every recipe available for the Ussr country until the available list
 * comes back empty.
 */
using UnityEngine;

public class TestOpenUssr : MonoBehaviour
{
    private void Awake()
    {
        var country = Game.GetCountryByCode(CountryCodes.Ussr);
        var recepies = Game.GetAvailableRecipes(country);
        while (recepies.Count > 0)
        {
            Game.SaveRecipe(recepies.ToArray());
            recepies = Game.GetAvailableRecipes(country);
        }
    }
}
