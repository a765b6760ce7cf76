/*
 * InstantiateObjBase takes a model from the pool, or loads and instantiates the resource. It
 * parents the model under the subclass's GetParent, resets its transform, stores it in Model and
 * then calls OnInitFinish. HpBar builds a health bar the same way under its master's model. It
 * lays out one divider per extra grid cell, starts hidden and appears on each update. When the
 * rate falls to zero or below, it goes back to the pool.
 */
using System;
using UnityEngine;

public abstract class InstantiateObjBase
{
	public GameObject Model { get; set; }

	protected virtual void Instantiate(string modelName, Vector3 pos)
	{
		string poolName = modelName;
		var go = PoolManager.Instance.Get(poolName);
		if (go != null)
		{
			InitModel(go, pos);
		}
		else
		{
			// With nothing pooled, setup happens in the resource callback, so Model stays null
			// until that callback runs.
			Singleton<ResourceManager>.Instance.CreateResource(poolName, (id, o) =>
			{
				var model = (GameObject) Singleton<ResourceManager>.Instance.GetResource(poolName);
				var newGo = UnityEngine.Object.Instantiate(model);
				InitModel(newGo, pos);
			});
		}
	}

	protected virtual void InitModel(GameObject go, Vector3 pos)
	{
		var pt = GetParent();
		go.transform.parent = pt;
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one;
		go.transform.rotation = Quaternion.identity;
		Model = go;
		OnInitFinish();
	}
	//specific operation
	protected abstract Transform GetParent();

	protected virtual void OnInitFinish()
	{
    }
}
public class HpBar
{
	private readonly IHpBarMaster master;
	private GameObject model;
	private readonly string modelName = "HpBar_modelpkg";
	private int HpGridNum;

	public HpBar(IHpBarMaster master)
	{
		this.master = master;
		HpGridNum = master.GetHpGridNum();
		CreateHpBar();
	}

	private void CreateHpBar()
	{
		// PoolManager.Get adds Unity's "(Clone)" suffix to match the recycled instance names.
		var go = PoolManager.Instance.Get(modelName);
		if (go != null)
			InitHpBar(go);
		else
			Singleton<ResourceManager>.Instance.CreateResource(modelName, (res, para) =>
			{
				var asset = (GameObject) Singleton<ResourceManager>.Instance.GetResource(modelName);
				var newGo = UnityEngine.Object.Instantiate(asset);
				InitHpBar(newGo);
			});
	}

	private void InitHpBar(GameObject go)
	{
        
		// Bars with more than 3 cells get x scale 0.7, others 0.5.
		var factor = HpGridNum > 3 ? 0.3f : 0.5f;
		go.transform.parent = master.GetModel().transform;
		go.transform.localScale = Vector3.one + Vector3.left * factor;
		go.transform.localPosition = Vector3.zero+ master.GetHpBarPos();

		model = go;
		InitHpGrid();
		model.SetActive(false);
	}

	private void InitHpGrid()
	{
		var item = model.transform.Find("item").gameObject;
		var frame = model.transform.Find("Frame");
		var content = model.transform.Find("content").GetComponent<UISprite>();
		content.fillAmount = 1f;
		// GetComponentsInChildren includes the frame itself at index 0, which is why both loops
		// start at 1 and reuse existing children as dividers.
		var trarr = frame.GetComponentsInChildren<Transform>();
		float MaxFram = frame.GetComponent<UISprite>().width;
		// Divider spacing: a 120-wide frame with 4 cells gives size 120/4 - 1 = 29, placing
		// dividers at x = -31, -2 and 27.
		var size = MaxFram / HpGridNum-1f;

		//隐藏掉多余的格子
		for (int j = 1; j < trarr.Length; j++)
		{
			trarr[j].gameObject.SetActive(false);
		}
		// The template is active only while copies are made, so new dividers start active; it is
		// hidden again afterwards.
		item.SetActive(true);
		for (var i = 1; i < HpGridNum; i++)
		{
			GameObject go = null;
			if (i < trarr.Length)
				go = trarr[i].gameObject;
			else
				go = UnityEngine.Object.Instantiate(item);

			go.transform.parent = frame;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero + Vector3.right * (size * i - MaxFram / 2f);
			go.SetActive(true);
		}
		item.SetActive(false);
	}

	//更新血条显示
	public void UpdateHpShow(float rate)
	{
        model.SetActive(true);
        // The bar is shown first, so a rate above 1 leaves it visible with its fill unchanged.
        if (rate > 1)
            return;
        if (rate <= 0)
        {
            DestroyHpBar();
            return;
        }

        var hpSprite = model.transform.Find("content").gameObject;
        var hpEffect = model.transform.Find("Eff").gameObject;
        var hpContent = hpSprite.GetComponent<UISprite>();
        // The effect texture and the content sprite share the fill, and the effect's alpha tween
        // restarts on every update.
        hpEffect.GetComponent<UITexture>().fillAmount = rate;
        hpContent.fillAmount = rate;
        var tween = hpEffect.GetComponent<TweenAlpha>();
        tween.ResetToBeginning();
        tween.PlayForward();
        tween.enabled = true;
    }

	public void DestroyHpBar()
	{
        PoolManager.Instance.Recycle(model);
	}
}
