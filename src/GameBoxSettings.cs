/*
 * Bundles one side's game-box state: a country, a selected pair, four geometries and two keyed
 * storages, one for elements and one for groups. Create builds all of it for a side. It first
 * picks the device-specific geometries, then gives each storage its own GameBoxPresenter. Both
 * presenters share the side, container and assistant, but one reads the element geometry and the
 * other the group geometry. The constructor runs an optional closure on the new instance, which is
 * how Create fills the fields.
 */
using System;
using UnityEngine;
public class GameBoxSettings
{
	public Country Country;
	public GameBoxSettings.GeometryStock Geometry;
	public GameBoxSettings.GroupsStorageType Groups;
	public PairGroupElement Selected;
	public GameBoxSettings.ElementsStorageType Elements;

	/// <summary>
	/// With no closure the instance is returned with every field at its default (null).
	/// </summary>
	public GameBoxSettings (Action<GameBoxSettings> closure = null)
	{
		if (closure == null) {
			return;
		}
		closure.Invoke (this);
	}

	public static GameBoxSettings Create (Country country, Side side, Transform container, GameBoxPresenter.IDelegate assistant)
	{
		return new GameBoxSettings (delegate(GameBoxSettings settings) {
			settings.Country = country;
			settings.Selected = null;
			// Must be assigned before the two storages below, because their presenters read
			// settings.Geometry.Element and settings.Geometry.Group.
			settings.Geometry = GameBoxSettings.CreateStock (side);
			settings.Elements = new GameBoxSettings.ElementsStorageType
			{
				Delegate = new GameBoxPresenter
				{
					Side = side,
					Delegate = assistant,
					Container = container,
					Geometry = settings.Geometry.Element
				}
			};
			settings.Groups = new GameBoxSettings.GroupsStorageType
			{
				Delegate = new GameBoxPresenter
				{
					Side = side,
					Delegate = assistant,
					Container = container,
					Geometry = settings.Geometry.Group
				}
			};
		});
	}

	public class GeometryStock
	{
		public IGeometry ActiveGroup;
		public IGeometry Combination;
		public IGeometry Group;
		public IGeometry Element;
	}

	private static GameBoxSettings.GeometryStock CreateStock(Side side)
	{
		// One device check selects the IPhoneX variant for all four geometries at once; otherwise
		// all four are the plain versions.
		if (Helper.DeviceIsIphoneX())
		{
			return new GameBoxSettings.GeometryStock
			{
				Group = new GeometryGroupIPhoneX(side),
				Element = new GeometryElementIPhoneX(side),
				ActiveGroup = new GeometryActiveIPhoneX(side),
				Combination = new GeometryCombinationIPhoneX(side)
			};
		}
		return new GameBoxSettings.GeometryStock
		{
			Group = new GeometryGroup(side),
			Element = new GeometryElement(side),
			ActiveGroup = new GeometryActive(side),
			Combination = new GeometryCombination(side)
		};
	}

	/// <summary>
	/// Storage delegate contracts specialised for element values and group values, each keyed to a
	/// Transform.
	/// </summary>
	public interface IElementPresenter : GameBoxStorage<ComponentElement, Transform>.IGameBoxStorageDelegate{}
	public interface IGroupPresenter : GameBoxStorage<GroupOfElements, Transform>.IGameBoxStorageDelegate{}

	public class ElementsStorageType : GameBoxStorage<ComponentElement, Transform>{}
	public class GroupsStorageType : GameBoxStorage<GroupOfElements, Transform>{}
}
