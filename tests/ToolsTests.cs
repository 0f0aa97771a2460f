/*
 * Builds small object trees by hand and calls the designers' tool methods on them directly. The
 * tools covered are selector culling by tag, layer, transform and text style; anchoring; point
 * gathering; bus seat layout; and the ex-data round trip between a node's fields and string
 * records. Child makes a positioned, tagged and layered node, and Bus lays out a two-door bus,
 * running the seat manager's two setup calls in order before any seat list is read. Names and
 * Sorted turn component results into name lists, so the assertions compare plain strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level designers' tools, run from their context-menu methods on objects
/// built here, as a designer runs them in the editor.
/// </summary>
public class ToolsTests : GameTest
{
    static Transform Child(Transform parent, string name, Vector3 localPosition, string tag = "Untagged", int layer = 0)
    {
        // Callers pass null for the parent to make a root node, as for Stop and School. The tag
        // and layer default to Untagged and 0.
        Transform t = Scenes.Node(name, parent).transform;
        t.localPosition = localPosition;
        t.gameObject.tag = tag;
        t.gameObject.layer = layer;
        return t;
    }

    static List<string> Names<T>(List<T> results) where T : Component
    {
        // ConvertAll keeps the order of the results, so the assertions check order as well as
        // content.
        return results.ConvertAll(c => c.name);
    }

    /// <summary>Seat names in order: seats of equal path length may sort either way.</summary>
    static List<string> Sorted(List<BusSeatPosition> seats)
    {
        List<string> names = Names(seats);
        // Sorting alphabetically makes the comparison independent of the order in which seats with
        // equal path lengths were placed.
        names.Sort();
        return names;
    }

    [Fact]
    public void SelectorTagRulesCullExceptBeforeExpectBySubstringAndLayerMasks()
    {
        Transform street = Scenes.Node("Street").transform;
        Child(street, "Door", Vector3.zero, "Door", 8);
        Child(street, "DoorFrame", Vector3.zero, "DoorFrame", 9);
        Child(street, "Window", Vector3.zero, "Window", 8);
        Child(street, "WindowFrame", Vector3.zero, "WindowFrame", 0);
        Transform gone = Child(street, "Gone", Vector3.zero, "WindowFrame");
        SelectorTagAndLayerCondition condition = street.gameObject.AddComponent<SelectorTagAndLayerCondition>();
        condition.Reset();
        condition.targetSelector.Select();
        // The five children plus the Street root itself make six results: Select includes the
        // object it starts from.
        Assert.Equal(6, condition.targetSelector.results.Count);

        // A result destroyed since the selection goes; "Door" also drops DoorFrame before "Frame"
        // keeps the frames.
        UnityEngine.Object.DestroyImmediate(gone.gameObject);
        condition.exceptTags.Add("Door");
        condition.expectTags.Add("Frame");
        // Tags are matched as substrings. Except "Door" removes Door and DoorFrame first, then
        // expect "Frame" drops the untagged Street, Window and the destroyed Gone, which leaves
        // WindowFrame.
        condition.CullResult();
        Assert.Equal(new List<string> { "WindowFrame" }, Names(condition.targetSelector.results));

        condition.exceptTags.Clear();
        condition.expectTags.Clear();
        // Except bit 9 drops DoorFrame. Expect bits 8 or 9 then keeps Door and Window, and drops
        // Street and WindowFrame on layer 0.
        condition.exceptLayers = 1 << 9;
        condition.expectLayers = (1 << 8) | (1 << 9);
        // Select runs again, so the layer rules start from all five live results, not from the
        // earlier culled list.
        condition.targetSelector.Select();
        condition.CullResult();
        Assert.Equal(new List<string> { "Door", "Window" }, Names(condition.targetSelector.results));
    }

    [Fact]
    public void SelectorTransformRulesCompareLocalValuesByMode()
    {
        Transform row = Scenes.Node("Row").transform;
        // Row is a root, so its local Y of 90 equals the world rotation. A and C also have local Y
        // 90, and B has 0.
        row.eulerAngles = new Vector3(0, 90, 0);
        Child(row, "A", new Vector3(1, 0, 0)).localEulerAngles = new Vector3(0, 90, 0);
        Child(row, "B", new Vector3(2, 0, 0));
        Child(row, "C", new Vector3(3, 0, 0)).localEulerAngles = new Vector3(0, 90, 0);
        SelectorTransformCondition condition = row.gameObject.AddComponent<SelectorTransformCondition>();
        condition.Reset();
        ComponentSelector selector = condition.targetSelector;
        selector.Select();

        // Flag 1 keeps values above targetValue: Row, A and C at 90 pass 45, and B at 0 goes.
        condition.flag = 1;
        condition.targetValue = 45;
        condition.CullTranformLocalRotationY();
        Assert.Equal(new List<string> { "Row", "A", "C" }, Names(selector.results));

        selector.Select();
        // Flag -1 keeps values below: local x of 0 (Row), 1 and 2 are under 2.5, and C at 3 goes.
        condition.flag = -1;
        condition.targetValue = 2.5f;
        condition.CullTranformLocalPositionX();
        Assert.Equal(new List<string> { "Row", "A", "B" }, Names(selector.results));
        // Flag 0 keeps equal values and works on the list already culled above, so only B at x = 2
        // is left.
        condition.flag = 0;
        condition.targetValue = 2;
        condition.CullTranformLocalPositionX();
        Assert.Equal(new List<string> { "B" }, Names(selector.results));
        condition.flag = 2;
        // B's local scale x of 1 does not pass flag 2 against 2, which empties the list.
        condition.CullTranformLocalScaleX();
        Assert.Empty(selector.results);
    }

    /// <summary>
    /// A two-door bus as a designer lays it out: a step per door, an aisle from each door past two
    /// rows (z -1, -2 from the front door; z -4, -8 from the rear one) and two seats per row.
    /// </summary>
    static BusSeatManager Bus()
    {
        Transform bus = Scenes.Node("Bus").transform;
        BusSeatManager seats = bus.gameObject.AddComponent<BusSeatManager>();
        seats.roadInfo = bus.gameObject.AddComponent<BusRoadInfo>();
        // In each array, the first value is the door's z and the other two are the z values of the
        // rows along that door's aisle.
        float[][] rows = { new float[] { 0, -1, -2 }, new float[] { -3, -4, -8 } };
        for (int d = 0; d < 2; d++)
        {
            Transform door = Child(bus, "Door" + d, new Vector3(1, 0, rows[d][0]));
            // The aisle runs from the door through both rows. The door path holds only the door
            // and serves for getting on and for getting off.
            BusRoadInfo.PathInfo aisle = new BusRoadInfo.PathInfo(), doorPath = new BusRoadInfo.PathInfo();
            aisle.pathPoints.Add(door);
            doorPath.pathPoints.Add(door);
            for (int r = 1; r < 3; r++)
            {
                Transform row = Child(bus, "Row", new Vector3(0, 0, rows[d][r]));
                aisle.pathPoints.Add(row);
                for (int side = -1; side < 2; side += 2)
                {
                    // Each row gets a seat at x -0.5 and another at +0.5, each with a Seated child
                    // one unit up. The BusSeatPosition goes on the Seat, the parent of Seated.
                    Child(Child(row, "Seat", new Vector3(side * 0.5f, 0, 0)), "Seated", Vector3.up).parent.gameObject.AddComponent<BusSeatPosition>();
                }
            }
            BusRoadInfo.PathInfo back = new BusRoadInfo.PathInfo();
            back.pathPoints.AddRange(aisle.pathPoints);
            // The walk-off path is the aisle reversed, from the far row back to the door.
            back.pathPoints.Reverse();
            seats.walkOnPath.Add(aisle);
            seats.walkOffPath.Add(back);
            seats.getOnDoorPath.Add(doorPath);
            seats.getOffDoorPath.Add(doorPath);
            seats.roadInfo.inDoorPositionList.Add(door);
        }
        // After these two calls the seats carry the names, door indices and get-on path lengths
        // that are read below.
        seats.GetSeatPositionArray();
        seats.CaculateSeatInfo();
        return seats;
    }

    [Fact]
    public void LevelDesignerToolsRunFromTheirMenus()
    {
        Transform stop = Child(null, "Stop", new Vector3(2, 4, 6));
        Transform sign = Child(stop, "Sign", Vector3.zero);
        sign.position = new Vector3(5, 5, 5);
        AnchorLocalPosition anchor = stop.gameObject.AddComponent<AnchorLocalPosition>();
        anchor.anchorValue = new Vector3(1, 0, 1);
        // Only the stop moves, to the anchored values x 2 and z 6 with y set to 0. Its child Sign
        // keeps its world position.
        anchor.SetToAnchorPositionWithoutChangeChildren();
        Assert.Equal(new Vector3(2, 0, 6), stop.localPosition);
        Assert.Equal(new Vector3(5, 5, 5), sign.position);

        StudentsStanPoint students = stop.gameObject.AddComponent<StudentsStanPoint>();
        students.GetPoints();
        // The points are taken from the children's world positions, so Sign's (5, 5, 5) is found
        // whatever the parent's position.
        Assert.Equal(new List<Vector3> { new Vector3(5, 5, 5) }, students.StandPoints);
        InitLevelDataNode school = Child(null, "School", new Vector3(10, 0, 0)).gameObject.AddComponent<InitLevelDataNode>();
        Child(school.transform, "Up", new Vector3(0, 0, 2));
        school.SendMessage("GetPos");
        // Up at local (0, 0, 2) under School at (10, 0, 0) is stored in world space as (10, 0, 2).
        Assert.Equal(new List<Vector3> { new Vector3(10, 0, 2) }, school.upPosition);

        school.SchoolAnimationIndex = 2;
        school.GetExData();
        InitLevelDataNode loaded = Scenes.Node("Loaded").AddComponent<InitLevelDataNode>();
        loaded.SetExData(school.dataList);
        Assert.Equal(2, loaded.SchoolAnimationIndex);
        // The loaded node gets back the animation index, and nodeName is taken from the saved
        // object's name.
        Assert.Equal("School", loaded.nodeName);

        Font title = new Font();
        Transform menu = Scenes.Node("Menu").transform;
        for (int i = 0; i < 3; i++)
        {
            Text text = Scenes.Label("Text" + i, menu);
            text.font = i == 0 ? title : null;
            text.fontStyle = i == 2 ? FontStyle.Bold : FontStyle.Normal;
        }
        SelectorTextCondition texts = menu.gameObject.AddComponent<SelectorTextCondition>();
        texts.Reset();
        texts.targetSelector.Select();
        texts.exceptFonts.Add(title);
        texts.expectFontsStyle.Add(FontStyle.Bold);
        // Text0 goes because of its excepted font, and Text1 is not bold, so only Text2 remains.
        texts.CullResult();
        Assert.Equal(new List<string> { "Text2" }, Names(texts.targetSelector.results));

        BusSeatManager seats = Bus();
        // Seat 7 is the last one: the +0.5 seat on the row at z -8.
        BusSeatPosition last = seats.emptySeatPositions[7];
        last.GetSeatedStatePosition();
        Assert.Equal("Seated", last.seatedStatePotiion.name);
        Assert.Equal("Seat 5_1", last.name);
        Assert.Equal(1, last.getOnDoorIndex);
        // From Door1 at (1, 0, -3): about 1.414 to the row at (0, 0, -4), then 4 to z -8, then 0.5
        // out to the seat, for 5.914 in all.
        Assert.Equal(5.914f, last.getOnPathLength, 3);
        // A quarter of eight seats is two. The two seats at z -8, both 5.914 from the door, are
        // forbidden.
        seats.ForbiddenLastSeats(0.25f);
        Assert.Equal(new List<string> { "Seat 5_0", "Seat 5_1" }, Sorted(seats.forbiddenSeatPositions));
        seats.ReverseDoorIndex();
        // ReverseDoorIndex swaps the door indices, so seat 0, which boarded from door 0, now has
        // index 1, and the door list now starts with Door1.
        Assert.Equal(1, seats.emptySeatPositions[0].getOnDoorIndex);
        Assert.Equal("Door1", seats.roadInfo.inDoorPositionList[0].name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ForbiddenSeatsFollowThePercentAndAreReleasedWhenEmptySeatsRunShort()
    {
        BusSeatManager seats = Bus();
        seats.ForbiddenLastSeats(0.5f);
        // Half of eight is four. Get-on lengths are 5.914 for row 5, 2.914 for row 2 and 1.914 for
        // rows 1 and 4, so rows 5 and 2 are forbidden.
        Assert.Equal(new List<string> { "Seat 2_0", "Seat 2_1", "Seat 5_0", "Seat 5_1" }, Sorted(seats.forbiddenSeatPositions));
        seats.ForbiddenLastSeats(0.25f);
        // A new percent replaces the earlier choice rather than adding to it.
        Assert.Equal(2, seats.forbiddenSeatPositions.Count);
        seats.ForbiddenLastSeats(1.5f);
        // A percent above 1 leaves no empty seats.
        Assert.Empty(seats.emptySeatPositions);
        seats.ForbiddenLastSeats(0.25f);

        // Back at a quarter there are six empty seats, so three riders are seated without touching
        // the two forbidden ones.
        Assert.Equal(3, seats.GetSeatPositionList(true, 3).Count);
        Assert.Equal(2, seats.forbiddenSeatPositions.Count);
        // Four riders for the three empty seats left: the forbidden ones are released.
        Assert.Equal(4, seats.GetSeatPositionList(true, 4).Count);
        Assert.Empty(seats.forbiddenSeatPositions);
        // The 3 and then 4 riders take 7 of the 8 seats.
        Assert.Equal(7, seats.usedSeatPositions.Count);
    }

    /// <summary>A designer's node with the value types no level node stores.</summary>
    class TunedNode : EasyPrefabExData
    {
        public float speed;
        public List<int> stops = new List<int>();
        public List<bool> lit = new List<bool>();
        public List<float> gaps = new List<float>();

        public override void GetExData()
        {
            base.GetExData();
            // Each value is registered under its field's name, which is the key SetExData looks
            // up.
            RegisterValue(speed, "speed");
            RegisterListValue(stops, "stops");
            RegisterListValue(lit, "lit");
            RegisterListValue(gaps, "gaps");
        }
    }

    static EasyPrefabsStringData Data(string name, string type, string value)
    {
        // Builds a raw record by hand, so a bad value or an unknown field can be fed to SetExData.
        return new EasyPrefabsStringData { Name = name, type = type, value = value };
    }

    [Fact]
    public void ExDataRoundTripsEachTypeAndABadValueIsLoggedWithoutStoppingTheRest()
    {
        GetOffBusNode saved = Scenes.Node("Stop").AddComponent<GetOffBusNode>();
        saved.peopleNumber = 4;
        saved.haveBusStation = false;
        saved.jumpType = MissionNode.JumpType.JUMP;
        saved.GetExData();
        GetOffBusNode loaded = Scenes.Node("Loaded").AddComponent<GetOffBusNode>();
        loaded.SetExData(saved.dataList);
        // The int, bool and enum fields come back, and nodeName is the saved object's name "Stop",
        // not "Loaded".
        Assert.Equal((4, false, MissionNode.JumpType.JUMP, "Stop"), (loaded.peopleNumber, loaded.haveBusStation, loaded.jumpType, loaded.nodeName));

        TunedNode tuned = Scenes.Node("Tuned").AddComponent<TunedNode>();
        tuned.speed = 2.5f;
        tuned.stops.AddRange(new[] { 1, 2, 3 });
        tuned.lit.Add(true);
        tuned.GetExData();
        // Calling GetExData a second time still leaves four records, one per registered field, so
        // it does not append duplicates.
        tuned.GetExData();
        TunedNode copy = Scenes.Node("Copy").AddComponent<TunedNode>();
        copy.gaps.Add(9);
        copy.SetExData(tuned.dataList);
        Assert.Equal(4, tuned.dataList.Count);
        Assert.Equal(2.5f, copy.speed);
        Assert.Equal(new List<int> { 1, 2, 3 }, copy.stops);
        Assert.Equal(new List<bool> { true }, copy.lit);
        // The copy's own 9 is cleared because the saved gaps list was empty: loading overwrites
        // lists rather than merging them.
        Assert.Empty(copy.gaps);
        tuned.gaps.Add(1.5f);
        // A culture with a comma decimal separator is put in place for both saving and loading,
        // and finally puts the old culture back even if either call throws.
        CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            tuned.GetExData();
            copy.SetExData(tuned.dataList);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        // 1.5 survives the round trip under that culture.
        Assert.Equal(new List<float> { 1.5f }, copy.gaps);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured so that the logged errors can be checked after the call.
        Console.SetOut(log);
        try
        {
            // Three records: one with a bad value, one for a field that does not exist and one
            // good one. The bad value leaves peopleNumber at 4, and JumpTo still gets 5.
            loaded.SetExData(new List<EasyPrefabsStringData> { Data("peopleNumber", "System.Int32", "many"), Data("seats", "System.Int32", "1"), Data("JumpTo", "System.Int32", "5") });
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal((4, 5), (loaded.peopleNumber, loaded.JumpTo));
        Assert.Contains("Field Name peopleNumber Set Value Error", log.ToString());
        Assert.Contains("didn't have a field :(seats)", log.ToString());
        // Neither error is raised as an exception.
        Assert.Empty(EngineHost.Exceptions);
    }
}
