/*
 * Holds one recipe: two component elements and the elements their combination yields. It answers
 * whether any result is still unopened and which component pairs with a given one. GameData builds
 * these from the recipe data and looks them up by component pair.
 */
using System.Collections.Generic;
using ru.cyvomex.tanks;

public class ElementCombination
{
    public Element componentA;
    public Element componentB;

    public List<Element> result;

    public ElementCombination(Element componentA, Element componentB)
    {
        this.componentA = componentA;
        this.componentB = componentB;
        this.result = new List<Element>();
    }

    public void AddResultElement(Element element)
    {
        result.Add(element);
    }

    public bool HasNewElement()
    {
        // Becomes true at the first result that is not yet open; an empty result list gives false.
        bool newElementPresent = false;
        foreach (Element e in result)
        {
            if (!e.IsOpen())
            {
                newElementPresent = true;
                break;
            }
        }
        return newElementPresent;
    }

    public string GetSfxName()
    {
        // Needs at least one result; the sound comes from the first result's group.
        Element e = result[0];
        return e.Group.getRandomSfxName();
    }

    public Element GetOtherElement(Element element)
    {
        // Compares by reference; if element matches neither component, componentA is returned.
        return componentA != element ? componentA : componentB;
    }

    public override string ToString()
    {
        return "ElementCombination element1: " +  componentA.Caption + ", element2: " + componentB.Caption;
    }

}
