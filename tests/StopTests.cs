/*
 * Follows the stops of a level: the pickup and drop points with their fill meters, the passenger
 * walking to the car, the pay for each drop, the dusty road that dirties the car, the car wash at
 * the service stations, the parking spots and the tire changer. Game.Pickup and Game.Drop are used
 * where only the result of a stop matters. The timed tests drive to a stop and wait for its meter
 * to fill. ArrowTarget reads where a level's direction arrow points, and Passenger finds the one
 * passenger on show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stops, the places on the road and the car wash.</summary>
public class StopTests
{
    /// <summary>
    /// Levels are one-based here while the array is zero-based, so level 2 reads element 1.
    /// </summary>
    static Vector3 ArrowTarget(int level) => Game.Gameplay.arrowDirectionScript[level - 1].lookAtGameObject.position;

    /// <summary>
    /// Single throws unless exactly one active object has a tag starting with Civilian, so each use
    /// expects one passenger on show.
    /// </summary>
    static GameObject Passenger => Host.ActiveObjects.Single(o => o.tag.StartsWith("Civilian"));

    [Fact]
    public void StopsComeOneAtATimeWithTheArrowOnThem()
    {
        Game.Reset();
        Game.Level(2);
        Assert.True(Game.Active("PickupPoint"));
        Assert.False(Game.Active("DropPoint"));
        Assert.Equal(Host.Find("PickupPoint").transform.position, ArrowTarget(2));

        // Six seconds at the pickup are enough for the passenger to board. Then the drop appears,
        // the arrow moves to it, and time stops for the objective.
        Game.Play("drive PickupPoint", "wait 6");

        Assert.False(Game.Active("PickupPoint"));
        Assert.True(Game.Active("DropPoint"));
        Assert.Equal(Host.Find("DropPoint").transform.position, ArrowTarget(2));
        Assert.True(Game.Active("ObjectiveDialogue"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FirstStopMovesOnlyThePlayedLevelsArrow()
    {
        Game.Reset();
        PlayerPrefs.SetInt("CurrentLevelNumber", 2);

        Game.Load("IXDEVEL_Gamepaly");

        // Loading the third level leaves the first level's arrow target at (0, 0, 40).
        Assert.Equal(new Vector3(0, 0, 40), ArrowTarget(1));
    }

    [Fact]
    public void DirtyCarLoopsTheStopsAndEarns200AWashedOneCompletesWith250()
    {
        Game.Reset();
        Game.Level(2);
        // Driving over the dusty place sets isDirtyTexture to 0, the dirty state.
        Game.Play("drive DustyPlace", "wait 0.1");
        Game.Pickup();
        Game.Drop();

        // A drop with a dirty car pays 200 and does not complete the level. Instead the stops
        // start again from index 0, with the pickup free and shown.
        Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
        Assert.True(Game.Active("PickupPoint"));
        Assert.False(Game.Active("LevelCompletePanel"));
        Assert.False(Game.Get<IXDEVEL_Pick_Civilian_Point>("PickupPoint").isParkingFill);
        Assert.Equal(0, Game.Get<IXDEVEL_StopHandlerScript>("Level2").currentIndex);

        // Setting isDirtyTexture to 1 marks the car as washed. The next drop then pays 250 and 325
        // and completes the level: 200 + 575 = 775.
        PlayerPrefs.SetInt("isDirtyTexture", 1);
        Game.Play("press Gameplay okButtonClicked");
        Game.Pickup();
        Game.Drop();
        Game.Play("wait 0.1");
        Assert.Equal(200 + 250 + 325, PlayerPrefs.GetInt("Cash"));
        Assert.True(Game.Active("LevelCompletePanel"));
    }

    [Fact]
    public void EachDirtyLoopsPassengerWaitsForTheMeterThoughItWalkedBefore()
    {
        Game.Reset();
        Game.Level(1);
        Game.Play("drive DustyPlace", "wait 0.1");
        // This is the spawn point chosen by RandomIntforPickandDrop, where any passenger picked a
        // second time must stand.
        Vector3 spawn = Game.Get<IXDEVEL_Pick_Civilian_Point>("PickupPoint").civilianSpawnPoints[PlayerPrefs.GetInt("RandomIntforPickandDrop")].position;
        var walked = new HashSet<string>();
        var pickedAgain = new HashSet<string>();

        // Two different passengers picked again, so one of them is not the level's own index.
        while (pickedAgain.Count < 2)
        {
            walked.Add(Passenger.name);
            Game.Pickup();
            Game.Drop();
            Game.Play("press Gameplay okButtonClicked", "wait 0.5");
            Assert.True(Game.Active("PickupPoint"));
            if (walked.Contains(Passenger.name))
            {
                Assert.Equal(spawn, Passenger.transform.position);
                pickedAgain.Add(Passenger.name);
            }
        }
    }

    [Fact]
    public void CompletingALevelPaysUnlocksTheNextAndShowsThePanel()
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalLevelUnlocked", 3);
        Game.Level(3);
        Game.Pickup();
        Game.Drop();
        Game.Play("wait 0.1");

        Assert.False(Game.Active("GamePlayControls"));
        // Completing pays 250 and 325 into Cash, shown as "575 $". It also raises
        // TotalLevelUnlocked from 3 to 4, since level 3 was the highest unlocked.
        Assert.Equal(250 + 325, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("575 $", Game.Get<Text>("CashText").text);
        Assert.Equal(4, PlayerPrefs.GetInt("TotalLevelUnlocked"));
        Assert.Equal("LevelComplete", Game.Get<AudioSource>("MusicSource").clip.name);
        Assert.True(Game.Active("LevelCompletePanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 3, 3)]
    [InlineData(10, 10, 10)]
    public void LevelsUnlockOnlyFromTheHighestAndNeverPastTen(int level, int unlocked, int expected)
    {
        // Level 1 with 3 unlocked keeps 3, because it is not the highest unlocked level; level 10
        // with 10 unlocked keeps 10, the cap.
        Game.Reset();
        PlayerPrefs.SetInt("TotalLevelUnlocked", unlocked);
        Game.Level(level);

        // Calls showGameOver on the level's own object.
        Game.Play("press Level" + level + " showGameOver");

        Assert.Equal(expected, PlayerPrefs.GetInt("TotalLevelUnlocked"));
    }

    [Fact]
    public void PassengerWalksToTheCarOnceTheMeterFills()
    {
        Game.Reset();
        Game.Level(2);
        Transform point = Host.Find("PickupPoint").transform;
        // The pickup point stands on one of its pickUpLocations.
        Assert.Contains(point.position, Game.Get<IXDEVEL_Pick_Civilian_Point>("PickupPoint").pickUpLocations.Select(t => t.position));

        Game.Play("drive PickupPoint", "wait 1");
        // The meter fills by about 0.3 a second, so it is full after about 3.3 s. At 3.5 s the
        // passenger is walking, and by 6 s they have boarded.
        Assert.InRange(Game.Get<Image>("PickupMeter").fillAmount, 0.29f, 0.31f);
        Game.Play("wait 2.5");
        GameObject passenger = Passenger;
        Assert.True(passenger.GetComponent<Animator>().GetBool("Walk"));
        Game.Play("wait 2.5");

        Assert.False(passenger.activeSelf);
        // ThankUindex records the boarded passenger, 0 for Civilian Male and 1 otherwise; the drop
        // later picks the male or female thanks sound by it.
        Assert.Equal(passenger.tag == "Civilian Male" ? 0 : 1, PlayerPrefs.GetInt("ThankUindex"));
        Assert.True(Game.Active("DropPoint"));
    }

    [Fact]
    public void MetersResetWhenThePlayerLeavesAndFillOnlyForIt()
    {
        Game.Reset();
        Game.Level(2);
        Image meter = Game.Get<IXDEVEL_Pick_Civilian_Point>("PickupPoint").parkingImage;
        GameObject passenger = Passenger;

        // Driving away after one second empties and hides the meter and stops the walk.
        Game.Play("drive PickupPoint", "wait 1", "drive MoveTarget", "wait 0.1");
        Assert.False(meter.gameObject.activeSelf);
        Assert.Equal(0, meter.fillAmount);
        Assert.False(passenger.GetComponent<Animator>().GetBool("Walk"));

        // A passenger placed on the tire changer leaves its bar empty; the bar fills only for the
        // player.
        passenger.transform.position = Host.Find("TiresChanger").transform.position;
        Game.Play("wait 1");
        Assert.True(Game.Active("TiresBar"));
        Assert.Equal(0, Game.Get<Image>("TiresBar").fillAmount);
    }

    [Fact]
    public void DropPointPaysAndThanksByThePassenger()
    {
        Game.Reset();
        Game.Level(2);
        Game.Pickup();
        // The drop point is moved to the dropLocations entry at the same RandomIntforPickandDrop
        // index.
        Assert.Equal(Game.Get<IXDEVEL_Drop_paarking>("DropPoint").dropLocations[PlayerPrefs.GetInt("RandomIntforPickandDrop")].position, Host.Find("DropPoint").transform.position);

        Game.Play("drive DropPoint", "wait 1");
        // The drop meter fills at the same rate, so 4 s finishes the drop: the thanks sound plays,
        // 575 is added and currentIndex reaches 2.
        Assert.InRange(Game.Get<Image>("DropMeter").fillAmount, 0.29f, 0.31f);
        Game.Play("wait 3");

        string thanks = PlayerPrefs.GetInt("ThankUindex") == 0 ? "maleThanku" : "femaleThanku";
        Assert.Contains("Sound: " + thanks, Game.Output);
        Assert.Equal(250 + 325, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, Game.Get<IXDEVEL_StopHandlerScript>("Level2").currentIndex);
    }

    [Fact]
    public void ParkingSpotsFillTheRingAndTheFinalOneLeavesControlsOff()
    {
        Game.Reset();
        Game.Level(2);
        Game.Play("press Gameplay ChangeGameMode", "wait 0.5", "press Gameplay okButtonClicked", "drive ParkingSpot0", "wait 1");
        // The ring fills by about 0.25 a second, so a spot finishes after 4 s. It then shows the
        // next spot with the controls back on.
        Assert.InRange(Game.Get<Image>("ParkingRing").fillAmount, 0.24f, 0.26f);
        Game.Play("wait 3.1");
        Assert.True(Game.Active("ParkingSpot1"));
        Assert.True(Game.Active("GamePlayControls"));

        // ParkingSpot1 is the last spot, so it completes the level and leaves the controls off.
        Game.Play("press Gameplay okButtonClicked", "drive ParkingSpot1", "wait 4.2");

        Assert.False(Game.Active("GamePlayControls"));
        Assert.True(Game.Active("LevelCompletePanel"));
    }

    [Fact]
    public void TiresChangerFillsItsBarThenSwapsTheObjects()
    {
        Game.Reset();
        Game.Level(2);
        Game.Play("drive TiresChanger", "wait 1");
        // The tire bar fills by about 0.25 a second. Once it is full the objective text changes,
        // but the old tires stay three more seconds before the swap.
        Assert.InRange(Game.Get<Image>("TiresBar").fillAmount, 0.24f, 0.26f);
        Game.Play("wait 3.1");
        Assert.Equal("Go to Parking Lot", Game.Get<Text>("TiresObjectiveText").text);
        Assert.True(Game.Active("OldTires"));

        Game.Play("wait 3");

        Assert.True(Game.Active("NewTires"));
        Assert.False(Game.Active("OldTires"));
    }

    [Fact]
    public void DustyRoadDirtiesTheCarAndRaisesDust()
    {
        Game.Reset();
        Game.Level(2);
        IXDEVEL_PlayDustParticles dust = Game.Get<IXDEVEL_PlayDustParticles>("DustyPlace");

        Game.Play("drive DustyPlace", "wait 0.1");
        // The dirty material, the dirt text and the dust all use index 1, matching level 2. Dust
        // plays while the car is on the dusty place.
        Assert.Same(Game.Get<IXDEVEL_DsutyTextures>("DustyPlace").dirtyMaterials[1], Game.Car.GetComponent<MeshRenderer>().material);
        Assert.Equal(0, PlayerPrefs.GetInt("isDirtyTexture"));
        Assert.True(Game.Active("DirtText1"));
        Assert.True(dust.dust1[1].isPlaying && dust.dust4[1].isPlaying);
        Game.Play("wait 5");
        // The dirt text hides again within 5 s.
        Assert.False(Game.Active("DirtText1"));

        Game.Play("drive TiresChanger", "wait 0.1");
        // Driving on to another stop stops both dust effects.
        Assert.False(dust.dust1[1].isPlaying || dust.dust4[1].isPlaying);
    }

    [Fact]
    public void EnoughCashOnADirtyCarPointsToTheServiceStation()
    {
        Game.Reset();
        // 500 is enough for a wash, so on a dirty car the arrow turns to ServiceStation0 and the
        // station marker appears on the map.
        PlayerPrefs.SetInt("Cash", 500);
        Game.Level(2);

        Game.Play("drive DustyPlace", "wait 0.1");

        Assert.Equal(Host.Find("ServiceStation0").transform.position, ArrowTarget(2));
        Assert.True(Game.Get<MapMarker>("ServiceStationDot").isActive);
        Assert.Equal("到服务站清洗车辆", Game.Get<Text>("StationText1").text);
    }

    [Fact]
    public void PayingAtTheStationWashesTheCarThenYesResumesTheStops()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Cash", 600);
        Game.Level(2);
        // Entering station 1 opens the bill with time stopped and saves 1 as ServiceStationIndex.
        Game.Play("drive DustyPlace", "wait 0.1", "drive ServiceStation1", "wait 0.1");
        Assert.True(Game.Active("BillPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("ServiceStationIndex"));

        // Paying takes 500, leaving 100, and starts station 1's wash camera, shower, dummy car,
        // brush and animator.
        Game.Play("press Gameplay ActivServiceStation", "wait 1");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Game.Active("ServiceShopCamera") && Game.Active("Shower1A") && Game.Active("DummyCar1"));
        Assert.True(Game.Get<IXDEVEL_AutoMoveAndRotate>("Brush1A").enabled && Game.Get<Animator>("MoveablePart1").enabled);
        // About 25 s in all. After that the car wears the clean material, isDirtyTexture is 1, the
        // car stands at (-45, 0, 60) and the offer popup is shown.
        Game.Play("wait 24.1");

        Assert.Equal(1, PlayerPrefs.GetInt("isDirtyTexture"));
        Assert.Same(Game.Get<IXDEVEL_CleanTextures>("ServiceStation1").cleanMaterials[1], Game.Car.GetComponent<MeshRenderer>().material);
        Assert.Equal(new Vector3(-45, 0, 60), Game.Car.transform.position);
        Assert.True(Game.Active("SpecialPopUp"));
        // Yes closes the popup and shows the pickup and the objective again.
        Game.Play("press ServiceStation1 YesReactionMethod");
        Assert.False(Game.Active("SpecialPopUp"));
        Assert.True(Game.Active("PickupPoint") && Game.Active("ObjectiveDialogue"));

        // Washed with a passenger aboard, Yes goes on from the drop, which pays on the clean car.
        Game.Reset();
        PlayerPrefs.SetInt("Cash", 600);
        Game.Level(2);
        Game.Pickup();
        Game.Play("drive DustyPlace", "wait 0.1", "drive ServiceStation1", "wait 0.1", "press Gameplay ActivServiceStation", "wait 25.2");
        Game.Play("press ServiceStation1 YesReactionMethod", "press Gameplay okButtonClicked");
        Game.Drop();
        // Cash is the 100 left after paying, plus 250 and 325 for a drop with a clean car.
        Assert.Equal(100 + 250 + 325, PlayerPrefs.GetInt("Cash"));
        Assert.True(Game.Active("LevelCompletePanel"));
    }

    [Fact]
    public void StationTurnsAwayShortCashAndNoCompletesTheLevel()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Cash", 499);
        Game.Level(2);
        Game.Play("drive DustyPlace", "wait 0.1", "drive ServiceStation0", "wait 0.1", "press Gameplay ActivServiceStation");
        // 499 is one short of the 500 price. Cash stays as it was, the bill confirmation text
        // changes and the car is set at (-40, 0, 0).
        Assert.Equal(499, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("你没有足够的现金支付服务! 先赚一些现金.", Game.Get<IXDEVEL_CleanTextures>("ServiceStation0").billConfiramtionText.text);
        Assert.Equal(new Vector3(-40, 0, 0), Game.Car.transform.position);

        // No completes the level even though the car is still dirty.
        Game.Play("press ServiceStation0 NoReactionMethod");
        Assert.True(Game.Active("LevelCompletePanel"));

        // Turned away after a look at the passengers, the level still goes on from its drop.
        PlayerPrefs.SetInt("Cash", 0);
        Game.Level(2);
        Game.Pickup();
        Game.VisitPassengers();
        Game.Play("drive ServiceStation0", "wait 0.1", "press Gameplay ActivServiceStation");
        Game.Drop();
        Assert.True(Game.Active("LevelCompletePanel"));
    }
}
