/*
 * Wraps AutoMapper. One configuration is built in the constructor and reused by both Map
 * overloads; it holds only the IdentityDto-to-Identity map and its reverse. Clone builds its own
 * configuration on each call.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;
using AutoMapper;
using System;

namespace PelvoLin.Core.Services
{
    internal class MappingService : IMappingService
    {
       private MapperConfiguration _config;
        private Mapper _mapper;
        
        public MappingService()
        {
            _config = new MapperConfiguration(SetupMappings);
            _mapper = new Mapper(_config);
        }

        public T Map<T>(object source)
        {
            return _mapper.Map<T>(source);
        }

        public T Map<T>(object source, Type destinationType)
        {
            // The source type comes from source.GetType(), so a null source throws
            // NullReferenceException here.
            return (T)_mapper.Map(source, source.GetType(), destinationType);
        }

        public T Clone<T>(T source)
        {
            // SetupMappings registers no T-to-T map, so the copy uses one made for T.
            return new Mapper(new MapperConfiguration(cfg => cfg.CreateMap<T, T>())).Map<T>(source);
        }
        
        private void SetupMappings(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<Api.Dto.User.IdentityDto, Identity>().ReverseMap();
        }
    }
}
