/*
 * Builds the complete field map for a given MapModel, taking the services container and a parent
 * Transform.
 */
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public interface ICampaignMapGenerator
    {
        FieldsMap<IField> GenerateCompleteMap(IServices services, MapModel model, Transform parent);
    }   
}
