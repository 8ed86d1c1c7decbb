// 建筑加成失败即 ENUM_BuildingAdditionFail (GSTR.dictAdditionErrorTipsTxt 的键)
global using ENUM_BUILDINGADDITION = ENUM_BuildingAdditionFail;
