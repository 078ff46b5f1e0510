/*
 * Path queries over a FieldsMap: a full path, a partial path bounded by reach, and a reach check.
 * Distance takes no map.
 */
using System.Collections.Generic;

namespace Rendania.Services
{
    public interface IPathFindingService : IService
    {
        List<IField> PathTo(FieldsMap<IField> fieldsMap, IField from, IField to);

        List<IField> PartialPathTo(FieldsMap<IField> fieldsMap, IField from, IField to, int reach);

        bool InRange(FieldsMap<IField> map, IField from, IField to, int reach);
        
        int Distance(IField from, IField to);
    }
}
