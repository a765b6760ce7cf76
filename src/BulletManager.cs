/*
 * Singleton that maps bullet ids to configs and bullet classes, creates bullets and tracks the
 * live ones. Ids 1 to 4 select straight, tracking, air-defense and hero bullets. Destroying a
 * bullet recycles its model to the pool and drops it from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager
{ 
    public static readonly BulletManager Instance = new BulletManager();
    private Dictionary<int, BulletConfig> bulletConfigDic;
    private List<BulletBase> bulletList;
    public BulletManager()
    {
        Dictionary<int, BulletConfig> newDic = new Dictionary<int, BulletConfig>();
        newDic.Add(1, new BulletConfig(450, "Bullet_2_modelpkg"));
        newDic.Add(2, new BulletConfig(400, "Bullet_1_modelpkg"));
        newDic.Add(3, new BulletConfig(500, "Bullet_3_modelpkg"));
        newDic.Add(4, new BulletConfig(400, "Bullet_4_modelpkg"));
        bulletConfigDic = newDic;
        bulletList = new List<BulletBase>();
    }
    public BulletConfig GetBulletConfig(int id)
    {
        // Throws KeyNotFoundException for any id other than 1 to 4.
        return bulletConfigDic[id];
    }
    public List<BulletBase> BulletList 
    {
        get { return bulletList; }
    }
    public BulletBase CreateBullet(TowerBase master,Vector3 pos,int id = 1)
    {
        var bullet = SwitchBullet(master,id,pos);
        // Assigns the same dictionary entry that the bullet constructor already looked up.
        bullet.config = bulletConfigDic[id];
        bulletList.Add(bullet);
        return bullet;
    }
    private BulletBase SwitchBullet(TowerBase master,int id,Vector3 pos)
    {
        switch (id)
        {
            case 1:
                return new SpineBullet(id,pos, master);
            case 2:
                return new TrackBullet(id, pos, master);
            case 3:
                return new AirDefenseBullet(id, pos, master);
            case 4:
                return new HeroBullet(id, pos, master);
        }
        Debug.LogError("TowerEunm Error:" + id);
        return null;
    }
    public void DestroyBullet(BulletBase bullet)
    {
        PoolManager.Instance.Recycle(bullet.Model);//回收Unity组件对象
        bulletList.Remove(bullet);
    }
    public void ReleaseBullet()
    {
        // Iterates over a copy because DestroyBullet removes from bulletList inside the loop.
        new List<BulletBase>(bulletList).ForEach(b => { DestroyBullet(b); });
        bulletList.Clear();
    }
}
