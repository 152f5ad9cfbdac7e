/*
 * Tests of the traffic pool and the police: BotController spawns cars around the player, returns
 * far ones to its pool and reuses them, and raises init, spawn, eaten and death events, while the
 * police NavMeshAgents switch between patrol and chase on car messages and trigger contacts.
 * NavMeshAgent only records its target, so the tests read destination, speed and isStopped
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Scene;

public class WorldTests
{
    [Fact]
    public void TrafficSpawnsAroundThePlayerUpToMax()
    {
        Start();
        BotController traffic = Get<BotController>("Traffic");
        Host.Do("wait 1");
        CarAI first = traffic.GetSpawnedObjects().Single();
        Vector3 offset = first.transform.position - At("Player");
        // A squared horizontal distance between 400 and 3600 places the first car 20 to 60 units
        // from the player, at ground height.
        Assert.InRange(offset.x * offset.x + offset.z * offset.z, 20 * 20, 60 * 60);
        Assert.Equal(0, first.transform.position.y);
        Vector3 nearest = GameObject.FindGameObjectsWithTag("Node").Select(n => n.transform.position)
            .OrderBy(n => Vector3.Distance(n, first.transform.position)).First();
        // The new car is sent to the Node-tagged object nearest to where it spawned.
        Assert.Equal(nearest, first.GetComponent<NavMeshAgent>().destination);
        Host.Do("wait 6");
        // After seven seconds in all there are five cars, not seven, which is the maximum the test
        // name refers to.
        Assert.Equal(5, traffic.GetSpawnedObjects().Count);
    }

    [Fact]
    public void FarCarsGoBackToThePoolUnlessKeptAndAreReused()
    {
        Start();
        BotController traffic = Get<BotController>("Traffic");
        int inits = 0, spawns = 0;
        traffic.OnInit += car => inits++;
        traffic.OnSpawn += car => spawns++;
        Host.Do("wait 3.5");
        List<CarAI> cars = traffic.GetSpawnedObjects();
        // Marking the third car dontDestroy keeps it spawned while the player is moved 10000 units
        // away and the other two go inactive back to the pool.
        cars[2].dontDestroy = true;
        Vector3 start = At("Player");
        Host.Find("Player").transform.position = new Vector3(10000, 0, 0);
        Assert.Contains("Err", Output("wait 1"));
        Assert.Equal(new[] { cars[2] }, traffic.GetSpawnedObjects());
        Assert.False(cars[0].gameObject.activeSelf || cars[1].gameObject.activeSelf);
        Host.Find("Player").transform.position = start;
        Host.Do("wait 1");
        Assert.Contains(traffic.GetSpawnedObjects()[1], cars.Take(2));
        Assert.Equal(3, inits);
        // Three init events against four spawn events show that the car spawned on return came
        // from the pool rather than being initialised anew.
        Assert.Equal(4, spawns);
    }

    [Fact]
    public void EatenCarGoesBackOnceAndDeathIsPassedOn()
    {
        Start();
        BotController traffic = Get<BotController>("Traffic");
        var eaten = new List<CarAI>();
        var dead = new List<CarAI>();
        traffic.OnEated += eaten.Add;
        traffic.OnDeath += dead.Add;
        Host.Do("wait 1.5");
        CarAI car = traffic.GetSpawnedObjects().Single();
        Host.Do("Traffic OnNPCDie TrafficCar(Clone)");
        Host.Do("Traffic OnNPCEaten TrafficCar(Clone)");
        // Calling OnNPCEaten a second time, directly, still leaves the car in the eaten list only
        // once.
        traffic.OnNPCEaten(car);
        Assert.Equal(new[] { car }, dead);
        Assert.Equal(new[] { car }, eaten);
        Assert.Empty(traffic.GetSpawnedObjects());
        Assert.False(car.gameObject.activeSelf);
    }

    [Fact]
    public void PolicePatrolOnFootAndChaseTheCar()
    {
        Start();
        NavMeshAgent agent = Get<NavMeshAgent>("Police1");
        Host.Do("wait 0.3");
        Assert.Equal(5, agent.speed);
        Assert.Equal(At("Node1"), agent.destination);
        Host.Do("TakeCar Click");
        Assert.Equal(20, agent.speed);
        Host.Find("Player").transform.position = new Vector3(7, 0, 7);
        Host.Do("wait 0.1");
        Assert.Equal(new Vector3(7, 0, 7), agent.destination);
        Host.Do("Police1 OnTriggerEnter Car");
        Assert.True(agent.isStopped);
        Assert.Equal(At("Police1"), agent.destination);
        Host.Do("Police1 OnTriggerExit Car");
        Assert.False(agent.isStopped);
        Assert.Equal(new Vector3(7, 0, 7), agent.destination);
        Host.Find("Police1").transform.position = new Vector3(0, 0, -150);
        // The out-of-car broadcast runs on a task, so the test fails rather than hangs if it takes
        // over ten seconds with this officer 150 units away.
        Assert.True(Task.Run(() => Host.Do("send PLAYER_OUT_OF_CAR")).Wait(10000));
        Host.Do("wait 0.1");
        Assert.Equal(5, agent.speed);
        Assert.Equal(At("Node0"), agent.destination);
    }

    [Fact]
    public void PoliceIgnoreTriggersAndHearNothingWhileHidden()
    {
        Start();
        Host.Do("wait 0.3");
        Host.Do("TakeCar Click");
        NavMeshAgent first = Get<NavMeshAgent>("Police1"), second = Get<NavMeshAgent>("Police2");
        Host.Do("Police1 OnTriggerEnter CarZone");
        Assert.False(first.isStopped);
        Host.Do("UI EnablePolice 2");
        Host.Do("wait 0.3");
        Assert.Equal(20, second.speed);
        Assert.Equal(At("Player"), second.destination);
        // Deactivating Police1 means it misses the message and keeps chase speed 20, while Police2
        // drops to 5.
        Host.Find("Police1").SetActive(false);
        Host.Do("send PLAYER_OUT_OF_CAR");
        Assert.Equal(20, first.speed);
        Assert.Equal(5, second.speed);
    }
}
