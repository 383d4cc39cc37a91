/*----------------------------------------------------------------------------*/
/** 
* \file         lin_diagnose.h
* \brief        LIN diagnose
* \details      Empty: no LIN bus is configured.
* \author       LDF Interpreter
*
*/
/*----------------------------------------------------------------------------*/
#ifndef LIN_DIAGNOSE_H
#define LIN_DIAGNOSE_H

#endif
