// 建筑加速失败即 ENUM_BuildingSpeedUpFail (GSTR.dictSpeedFailTipsTxt 的键)
global using ENUM_BUILDINGSPEEDUP = ENUM_BuildingSpeedUpFail;
