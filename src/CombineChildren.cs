/*
 * Merges the meshes of every enabled child renderer into one mesh per shared material when the
 * object starts. Start first walks all MeshFilters on and below this object. For each one it
 * records the mesh and its transform into this object's local space in a table keyed by material,
 * then hides the source renderer. It then builds the combined meshes from that table. With a
 * single material the result is placed on this object itself; otherwise each material gets its own
 * child object.
 */
using System;
using System.Collections;
using UnityEngine;
[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    public bool generateTriangleStrips = true;
    private void Start()
    {
        Component[] componentsInChildren = base.GetComponentsInChildren(typeof(MeshFilter));
        Matrix4x4 worldToLocalMatrix = base.transform.worldToLocalMatrix;
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            MeshFilter meshFilter = (MeshFilter)componentsInChildren[i];
            Renderer renderer = componentsInChildren[i].renderer;
            // meshInstance is a struct, so each Add below stores a separate copy, and changing
            // subMeshIndex on later passes leaves earlier entries untouched.
            MeshCombineUtility.MeshInstance meshInstance = default(MeshCombineUtility.MeshInstance);
            meshInstance.mesh = meshFilter.sharedMesh;
            // Disabled renderers and filters without a mesh are skipped and left as they are.
            if (renderer != null && renderer.enabled && meshInstance.mesh != null)
            {
                // Mapping the child's local-to-world matrix back through this object's
                // world-to-local matrix puts every vertex in this object's own space, which is why
                // the combined meshes can sit at an identity local transform.
                meshInstance.transform = worldToLocalMatrix * meshFilter.transform.localToWorldMatrix;
                Material[] sharedMaterials = renderer.sharedMaterials;
                for (int j = 0; j < sharedMaterials.Length; j++)
                {
                    // With more materials than submeshes, the extra materials reuse the last
                    // submesh: three materials on a two-submesh mesh give indices 0, 1, 1.
                    meshInstance.subMeshIndex = Math.Min(j, meshInstance.mesh.subMeshCount - 1);
                    ArrayList arrayList = (ArrayList)hashtable[sharedMaterials[j]];
                    if (arrayList != null)
                    {
                        arrayList.Add(meshInstance);
                    }
                    else
                    {
                        arrayList = new ArrayList();
                        arrayList.Add(meshInstance);
                        hashtable.Add(sharedMaterials[j], arrayList);
                    }
                }
                // The source renderer is hidden only after all its materials are queued, so only
                // the combined copy stays visible.
                renderer.enabled = false;
            }
        }
        foreach (DictionaryEntry dictionaryEntry in hashtable)
        {
            ArrayList instances = (ArrayList)dictionaryEntry.Value;
            MeshCombineUtility.MeshInstance[] combines = (MeshCombineUtility.MeshInstance[])instances.ToArray(typeof(MeshCombineUtility.MeshInstance));
            // hashtable.Count is the number of distinct materials found, not the current entry;
            // with exactly one, the merged mesh goes onto this object's own filter and renderer,
            // which are added if missing.
            if (hashtable.Count == 1)
            {
                if (base.GetComponent(typeof(MeshFilter)) == null)
                {
                    base.gameObject.AddComponent(typeof(MeshFilter));
                }
                if (!base.GetComponent("MeshRenderer"))
                {
                    base.gameObject.AddComponent("MeshRenderer");
                }
                MeshFilter filter = (MeshFilter)base.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(combines, this.generateTriangleStrips);
                base.renderer.material = (Material)dictionaryEntry.Key;
                base.renderer.enabled = true;
            }
            else
            {
                // One child per material keeps each combined mesh on a single material; its zero
                // offset, identity rotation and unit scale match the space the transforms above
                // were built in.
                GameObject gameObject = new GameObject("Combined mesh");
                gameObject.transform.parent = base.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localRotation = Quaternion.identity;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.AddComponent(typeof(MeshFilter));
                gameObject.AddComponent("MeshRenderer");
                gameObject.renderer.material = (Material)dictionaryEntry.Key;
                MeshFilter filter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(combines, this.generateTriangleStrips);
            }
        }
    }
}
