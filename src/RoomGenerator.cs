/*
 * Builds an endless vertical level from room prefabs. Awake additively loads the scenes from index
 * 7 to the last. Start sorts every Room it finds into boss, mini-boss and per-difficulty pools,
 * then spawns three rooms. Update spawns another room each time the camera climbs one room height.
 * Difficulty rises every eight rooms, with a mini-boss at difficulty 3 and a boss at 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomGenerator : MonoBehaviour {
    public static RoomGenerator instance;

    public int difficulty;
    public int roomsSpawned;

    public List<Room> emptyRoomPrefabs;
    public List<Room> spawnedRooms;

    public string lastRoomSpawnedName;

    public Vector3 nextRoomPos = Vector3.zero;

    public List<List<Room>> _roomPool;
    public List<Room> _miniBossRoomsPool = new List<Room>();
    public List<Room> _bossRoomsPool = new List<Room>();
    public Room _lastRoomSpawned;

    int _roomHeight;
    float _lastSpawnCameraY;
    GameObject _prefabHolder;
    int _maxScene = 0;
    int _minScene = 7;

    bool _miniBossMode;
    bool _bossMode;
    bool _needSpawnBossRoom;
    bool _bossLock;
    int _bossRoomCountStart;
    int _lastDifficulty = 0;

    void Awake() {
    	instance = this;

    	_prefabHolder = new GameObject ();
    	_prefabHolder.transform.parent = transform;
    	_prefabHolder.name = "PrefabHolder";

    	_maxScene = Application.levelCount;

    	for (int i = _minScene; i < _maxScene; i ++) {
    		Application.LoadLevelAdditive (i);
    	}
    }

    void Start() {
        Room[] findRooms = FindObjectsOfType<Room>();
        _roomPool = new List<List<Room>>();

        for(int i = 0; i < 5; i ++) {
        	_roomPool.Add(new List<Room>());
        }

        foreach(Room room in findRooms) {
            room.transform.parent = _prefabHolder.transform;
            // Found rooms become inactive templates under PrefabHolder, and SpawnNextRoom clones
            // them.
            room.gameObject.SetActive(false);

            if (room.bossRoom) {
                _bossRoomsPool.Add(room);
            } else if (room.miniBossRoom) {
                _miniBossRoomsPool.Add(room);
            } else {
                // A room is added wieght times to each pool from minDifficulty to maxDifficulty,
                // skipping levels above 4, so a weight of 2 doubles its odds.
                for (int i = room.minDifficulty; i <= room.maxDifficulty; i ++) {
                    if (i < _roomPool.Count) {
                        for (int j = 0; j < room.wieght; j ++) {
                            _roomPool[i].Add(room);
                        }
                    }
                }
            }
        }

        // Room height is twice the orthographic size, truncated first: a size of 5.5 gives 10.
        _roomHeight = (int)(Camera.main.orthographicSize) * 2;

        for(int i = 0; i < 3; i ++) {
            SpawnNextRoom();
        }
    }

    void Update() {
        // In boss mode, once the boss room is placed, no more rooms spawn. The first time the
        // camera passes that room's y, the camera is clamped to it and locked.
        if (_bossMode && !_needSpawnBossRoom) {
            if (!_bossLock) {
                if (MainCamera.instance.transform.position.y > _lastRoomSpawned.transform.position.y) {
                    Vector3 pos = MainCamera.instance.transform.position;
                    pos.y = _lastRoomSpawned.transform.position.y;
                    MainCamera.instance.transform.position = pos;
                    _bossLock = true;
                    MainCamera.instance.locked = true;
                }
            }
        } else if ((Camera.main.transform.position.y - _lastSpawnCameraY) > _roomHeight) {
            SpawnNextRoom();
        }
    }

    void SpawnNextRoom() {
        Room roomToSpawn;

        // The first room, and every room during mini-boss or boss mode, comes from the empty pool.
        // The exception is the pending boss room, which appears once roomsSpawned exceeds
        // _bossRoomCountStart.
        if (spawnedRooms.Count == 0 || _miniBossMode || _bossMode) {
            if (_needSpawnBossRoom && roomsSpawned > _bossRoomCountStart) {
                int index = 0;
                if (_bossMode) {
                    index = Random.Range (0, _bossRoomsPool.Count);
                    roomToSpawn = _bossRoomsPool [index];
                    // Removing the picked room means each boss or mini-boss template is used at
                    // most once.
                    _bossRoomsPool.RemoveAt (index);
                } else {
                    index = Random.Range (0, _miniBossRoomsPool.Count);
                    roomToSpawn = _miniBossRoomsPool [index];
                    _miniBossRoomsPool.RemoveAt (index);
                }

                _needSpawnBossRoom = false;
            } else {
                roomToSpawn = emptyRoomPrefabs[Random.Range(0, emptyRoomPrefabs.Count)];
            }
        } else {
            // Random.Range with ints excludes the top value, so this picks difficulty-1 or
            // difficulty, clamped to 0..4; at difficulty 0 both give 0.
            int roomDifficulty = Mathf.Clamp(Random.Range(this.difficulty - 1, this.difficulty + 1), 0, _roomPool.Count - 1);
            List<Room> pool = _roomPool[roomDifficulty];
            roomToSpawn = pool[Random.Range(0, pool.Count)];
        }

        Room spawnedRoom = Instantiate (roomToSpawn, nextRoomPos, Quaternion.identity) as Room;
        spawnedRoom.gameObject.SetActive (true);
        spawnedRooms.Add (spawnedRoom);

        _lastRoomSpawned = spawnedRoom;
        _lastSpawnCameraY = Camera.main.transform.position.y;
        nextRoomPos.y += _roomHeight;

        // Only the newest four rooms are kept.
        if (spawnedRooms.Count > 4) {
            Room temp = spawnedRooms [0];
            spawnedRooms.RemoveAt (0);
            temp.Destroy ();
        }

        // Scroll speed grows by 0.05 per room below 1.5, then by 0.025 until it reaches 3.
        if (MainCamera.instance.scrollSpeed < 3f) {
            if (MainCamera.instance.scrollSpeed < 1.5) {
                MainCamera.instance.scrollSpeed += 0.05f;
            } else {
                MainCamera.instance.scrollSpeed += 0.025f;
            }
        }

        // During boss modes, roomsSpawned advances only while the boss room is still pending.
        if ((!_miniBossMode && !_bossMode) || _needSpawnBossRoom) {
            roomsSpawned ++;
        }

        if (!_miniBossMode && !_bossMode) {
            // Difficulty is frozen during boss modes and otherwise equals roomsSpawned / 8; for
            // example, 24 rooms gives 3.
            difficulty = roomsSpawned / 8;

            // Reaching 5 at 40 rooms sets _bossRoomCountStart to 42, so three empty rooms come
            // before the boss room. Reaching 3 at 24 rooms gives one empty room before the
            // mini-boss room.
            if (difficulty > _lastDifficulty && _lastDifficulty == 4) {
                MusicManager.instance.queueBossMusic = true;
                _bossMode = true;
                _needSpawnBossRoom = true;
                _bossRoomCountStart = roomsSpawned + 2;
            } else if (difficulty > _lastDifficulty && _lastDifficulty == 2) {
                _miniBossMode = true;
                _needSpawnBossRoom = true;
                _bossRoomCountStart = roomsSpawned;
            }
        }

        lastRoomSpawnedName = roomToSpawn.name;
        Debug.Log("Difficulty at " + difficulty);

        _lastDifficulty = difficulty;
    }

    /// <summary>
    /// Ends mini-boss mode so normal rooms and difficulty counting resume.
    /// </summary>
    public void MiniBossDefeated() {
        _miniBossMode = false;
    }
}
